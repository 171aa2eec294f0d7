/*
 * Groups four nested event classes under a data-less outer class. The first-start and
 * cancel-convert events each store a split-test group in a public readonly field, while the
 * button-click and close events carry nothing.
 */
using SplitTesting;

namespace Analytics.Events.FVC
{
    public class HidePresetsWindow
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

        public class CancelConvert : IEvent
        {
            public readonly SplitTestGroup Group;

            public CancelConvert(SplitTestGroup group)
            {
                Group = group;
            }
        }

        public class CloseButtonClicked  : IEvent
        {
        }
    }
}
