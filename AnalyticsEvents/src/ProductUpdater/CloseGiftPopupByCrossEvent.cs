/*
 * Marker event without fields; its type is the whole message.
 */
namespace Analytics.Events.ProductUpdater
{
    public class CloseGiftPopupByCrossEvent : IEvent
    {
    }
}
