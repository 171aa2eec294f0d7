/*
 * Immutable event with pack name and pay system; it has no payment type, unlike the non-discount
 * click event.
 */
namespace Analytics.Events.FVD.PremiumPack
{
    public class FvdClickDiscountPayOnPaymentButtonEvent : IEvent
    {
        public FvdClickDiscountPayOnPaymentButtonEvent(string packName, string paySystem)
        {
            PackName = packName;
            PaySystem = paySystem;
        }

        public string PackName { get; }

        public string PaySystem { get; }
    }
}
