/*
 * Immutable event holding the payment system type, the offer type and where the click came from,
 * as strings, each set once in the constructor.
 */
namespace Analytics.Events.FVC
{
    public class RemoveBrandingtPaymentSystemClickEvent : IEvent
    {
        public RemoveBrandingtPaymentSystemClickEvent(string paymentSystemType, string offerType, string from)
        {
            PaymentSystemType = paymentSystemType;
            OfferType = offerType;
            From = from;
        }

        public string PaymentSystemType { get; }

        public string OfferType { get; }

        public string From { get; }
    }
}
