/*
 * Event carrying one string, Action, stored as given and never changed afterwards.
 */
namespace Analytics.Events.FAC
{
    public class InfinitePackPayPalUnlimitedClickEvent : IEvent
    {
        public InfinitePackPayPalUnlimitedClickEvent(string action)
        {
            Action = action;
        }

        public string Action { get; }
    }
}
