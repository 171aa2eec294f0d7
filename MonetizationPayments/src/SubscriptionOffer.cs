/*
 * An Offer for a subscription that adds nothing of its own: the constructor passes every argument,
 * with the crossed-out price defaulting to 0, to Offer.
 */
namespace Monetization.Payments
{
    public class SubscriptionOffer : Offer
    {
        public SubscriptionOffer(double price, Products product, PackType packType, OfferType offerType,
            Currency currency, string coupon, double crossedOutPrice = 0)
            : base(price, product, packType, offerType, currency, coupon, crossedOutPrice)
        {
        }
    }
}
