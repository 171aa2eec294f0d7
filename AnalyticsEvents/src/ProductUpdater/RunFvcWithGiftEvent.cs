/*
 * Empty marker event; only its type tells senders what happened.
 */
namespace Analytics.Events.ProductUpdater
{
    public class RunFvcWithGiftEvent : IEvent
    {
    }
}
