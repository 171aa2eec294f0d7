/*
 * Field-less event class whose type is its only content.
 */
namespace Analytics.Events.ProductUpdater
{
    public class ShowPushOfferEvent : IEvent
    {
    }
}
