/*
 * Receives one event; Analytics implements it by passing the event to its senders.
 */
namespace Analytics
{
    public interface IAnalytics
    {
        void HandleEvent(IEvent @event);
    }
}
