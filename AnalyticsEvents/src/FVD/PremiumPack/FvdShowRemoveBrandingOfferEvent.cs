/*
 * Empty event class; its type is its only information.
 */
namespace Analytics.Events.FVD.PremiumPack
{
    public class FvdShowRemoveBrandingOfferEvent : IEvent
    {
    }
}
