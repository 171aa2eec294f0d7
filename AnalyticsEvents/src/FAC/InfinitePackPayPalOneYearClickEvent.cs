/*
 * Event carrying one string, Action, set in the constructor and read-only afterwards.
 */
namespace Analytics.Events.FAC
{
    public class InfinitePackPayPalOneYearClickEvent : IEvent
    {
        public InfinitePackPayPalOneYearClickEvent(string action)
        {
            Action = action;
        }

        public string Action { get; }
    }
}
