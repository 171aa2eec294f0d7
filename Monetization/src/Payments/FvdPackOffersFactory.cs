/*
 * Builds a fixed set of three premium pack offers: a short-period subscription, a long-period
 * subscription and an unlimited one-time offer, in that order. Prices are read from the caller's
 * subscription prices provider on each call, while the currency is read once in the constructor
 * and shared by every offer the factory returns.
 */
using System.Collections.Generic;
using Monetization.Payments.PriceProvidersInterfaces;

namespace Monetization.Payments
{
	public class FvdPackOffersFactory : IFvdPackOffersFactory {
		private readonly Currency _currency;

		public FvdPackOffersFactory(IOfferCurrencyProvider offerCurrencyProvider) {
			_currency = offerCurrencyProvider.GetCurrency();
		}

		public IEnumerable<IOffer> GetPremiumPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider) {
			// These two products are the ones whose link id the contextual commerce generator
			// chooses by split-test group.
			var subscriptionShortPeriodOffer = new SubscriptionOffer(
				price: subscriptionPricesProvider.GetShortPeriodPrice(),
				product: Products.ShortSubscriptionPeriodWithPromotion,
				packType: PackType.FvdPackOffers,
				offerType: OfferType.SubscriptionShortPeriod,
				currency: _currency,
				coupon: null);

			var subscriptionLongPeriodOffer = new SubscriptionOffer(
				price: subscriptionPricesProvider.GetLongPeriodPrice(),
				product: Products.LongSubscriptionPeriodWithPromotion,
				packType: PackType.FvdPackOffers,
				offerType: OfferType.SubscriptionLongPeriod,
				currency: _currency,
				coupon: null);

			// A plain Offer rather than a SubscriptionOffer, still under the FvdPackOffers pack
			// type; none of the three offers carries a coupon.
			var unlimitedOffer = new Offer(
				subscriptionPricesProvider.GetUnlimitedPeriodPrice(),
				Products.PremiumPackUnlimited,
				PackType.FvdPackOffers,
				OfferType.Unlimited,
				_currency,
				null);

			return new IOffer[] { subscriptionShortPeriodOffer, subscriptionLongPeriodOffer, unlimitedOffer };
		}
	}
}
