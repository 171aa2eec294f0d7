/*
 * Marker event with no fields, identified solely by its type.
 */
namespace Analytics.Events.FVD.PremiumPack
{
    public class FvdShowOfferEvent : IEvent
    {
    }
}
