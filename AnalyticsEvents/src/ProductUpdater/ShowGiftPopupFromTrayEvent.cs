/*
 * Marker event with no data, distinguished solely by its type.
 */
namespace Analytics.Events.ProductUpdater
{
    public class ShowGiftPopupFromTrayEvent : IEvent
    {
    }
}
