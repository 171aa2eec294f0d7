/*
 * Immutable event carrying pack name, payment system and offer type as strings, all set once in
 * the constructor and never changed.
 */
namespace Analytics.Events.FVC
{
    public class ClickPaymentButtonEvent : IEvent
    {
        public ClickPaymentButtonEvent(string packName, string paymentSystem, string offerType)
        {
            PackName = packName;
            PaymentSystem = paymentSystem;
            OfferType = offerType;
        }

        public string PackName { get; }

        public string PaymentSystem { get; }

        public string OfferType { get; }
    }
}
