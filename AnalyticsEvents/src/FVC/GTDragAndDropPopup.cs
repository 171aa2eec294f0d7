/*
 * Nests four event classes in a data-less outer class; the first-start one stores the given
 * split-test group in a readonly field, and the rest are empty.
 */
using SplitTesting;

namespace Analytics.Events.FVC
{
    public class GTDragAndDropPopup
    {
        public class FirstStartEvent : IEvent
        {
            public readonly SplitTestGroup Group;

            public FirstStartEvent(SplitTestGroup group)
            {
                Group = group;
            }
        }

        public class ButtonClick : IEvent
        {
        }

        public class ShowWindow : IEvent
        {
        }

        public class CloseButtonClicked : IEvent
        {
        }
    }
}
