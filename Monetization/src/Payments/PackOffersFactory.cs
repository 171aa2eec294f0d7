/*
 * Builds the offers shown for the video converter's product packs, plus two single unlimited
 * offers for an exit prompt and a super sale. The constructor reads the currency once, and every
 * offer from an instance carries that value. Each pack method casts the one price provider it
 * receives to the crossed-out and advanced price interfaces, reads one price per period, and pairs
 * each price with a pack-specific product and pack type. The pack methods return their offers in a
 * fixed short, long, unlimited order. The exit and super sale methods instead take a separate
 * unlimited price provider and return one offer each.
 */
using System.Collections.Generic;
using Monetization.Payments.PriceProvidersInterfaces;

namespace Monetization.Payments
{
	/// <summary>
	/// Builds the video converter pack offers. The currency is fixed at construction. Each pack
	/// method returns a new array of three offers: short subscription, long subscription,
	/// unlimited.
	/// </summary>
	public class PackOffersFactory : IPackOffersFactory {
		/// <summary>
		/// Shared by every method. Only the value is kept, not the provider, so a currency change
		/// at the provider after construction never reaches offers built later.
		/// </summary>
		private readonly Currency _currency;

		/// <summary>
		/// GetCurrency is called exactly once per instance. A null provider fails here with
		/// NullReferenceException, at construction rather than at the first offer request.
		/// </summary>
		public PackOffersFactory(IOfferCurrencyProvider offerCurrencyProvider) {
			_currency = offerCurrencyProvider.GetCurrency();
		}

		/// <summary>
		/// Always false, and nothing given to the constructor or to the pack methods changes it.
		/// </summary>
		private bool IsWeekAdvancedSubscription {
			get {
				return false;
			}
		}

		/// <summary>
		/// The provider must implement both ICrossedOutSubscriptionPricesProvider and
		/// IAdvancedSubscriptionPricesProvider. Otherwise the cast throws InvalidCastException
		/// before any offer is built.
		/// </summary>
		public IEnumerable<IOffer> GetWebPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider) {
			// Both casts target the same provider object. This one runs first, so a provider
			// lacking both interfaces fails on this line.
			var crossedOutSubscriptionPricesProvider = ((ICrossedOutSubscriptionPricesProvider) subscriptionPricesProvider);
			// Named arguments are evaluated in the order they are written. For each offer the
			// price is therefore read before its crossed-out price, and the short offer's calls
			// come before the long and unlimited ones. A provider whose calls have side effects
			// sees exactly that order.
			var advancedSubscriptionPricesProvider = ((IAdvancedSubscriptionPricesProvider) subscriptionPricesProvider);
			// Subscriptions use the initial period price with the crossed-out price beside it. The
			// short and long products are the "Offer4" and "Offer6" promotion values, which need
			// matching cases in the converter link generator.
			var subscriptionShortPeriodOffer = new SubscriptionOffer(
				price: advancedSubscriptionPricesProvider.GetInitialShortPeriodPrice(),
				product: Products.WebPackSubscriptionShortPeriodWithBannerOffer4,
				packType: PackType.WebPackOffers,
				offerType: OfferType.SubscriptionShortPeriod,
				currency: _currency,
				coupon: null,
				crossedOutPrice: crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice()
				);

			// Example: with an initial long price of 29.99 and a crossed-out long price of 59.99,
			// this offer carries 29.99 as its price and 59.99 as its crossed-out price, both in
			// the currency fixed at construction.
			var subscriptionLongPeriodOffer = new SubscriptionOffer(
				price: advancedSubscriptionPricesProvider.GetInitialLongPeriodPrice(),
				product: Products.WebPackSubscriptionLongPeriodWithBannerOffer6,
				packType: PackType.WebPackOffers,
				offerType: OfferType.SubscriptionLongPeriod,
				currency: _currency,
				coupon: null,
				crossedOutPrice: crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice()
				);

			// The unlimited offer takes a plain unlimited product and its own crossed-out price.
			var unlimitedOffer = new Offer(
				price: advancedSubscriptionPricesProvider.GetUnlimitedPeriodPrice(),
				product: Products.WebPackUnlimited,
				packType: PackType.WebPackOffers,
				offerType: OfferType.Unlimited,
				currency: _currency,
				coupon: null,
				crossedOutPrice: crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice()
				);

			// A new array is built on every call, so prices are re-read each time and a caller can
			// change its array without touching another call's result. Index 0 is short, 1 is
			// long, 2 is unlimited.
			return new IOffer[] { subscriptionShortPeriodOffer, subscriptionLongPeriodOffer, unlimitedOffer };
		}

		/// <summary>
		/// Same shape as the web pack, with Gold pack products. A provider missing either interface
		/// throws at the casts.
		/// </summary>
		public IEnumerable<IOffer> GetGoldPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider) {
			// Same precondition as the web pack: this cast and the next each throw
			// InvalidCastException if the provider lacks that interface, before any price is read.
			var crossedOutSubscriptionPricesProvider = ((ICrossedOutSubscriptionPricesProvider) subscriptionPricesProvider);
			var advancedSubscriptionPricesProvider = ((IAdvancedSubscriptionPricesProvider) subscriptionPricesProvider);
			// Only the products and PackType.GoldPackOffers differ from the web pack. The price
			// calls are the same, so web and gold offers built from one provider show equal
			// amounts when the provider returns stable values.
			var subscriptionShortPeriodOffer = new SubscriptionOffer(
				price: advancedSubscriptionPricesProvider.GetInitialShortPeriodPrice(),
				product: Products.GoldPackSubscriptionShortPeriodWithBannerOffer4,
				packType: PackType.GoldPackOffers,
				offerType: OfferType.SubscriptionShortPeriod,
				currency: _currency,
				coupon: null,
				crossedOutPrice: crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice()
				);

			var subscriptionLongPeriodOffer = new SubscriptionOffer(
				price: advancedSubscriptionPricesProvider.GetInitialLongPeriodPrice(),
				product: Products.GoldPackSubscriptionLongPeriodWithBannerOffer6,
				packType: PackType.GoldPackOffers,
				offerType: OfferType.SubscriptionLongPeriod,
				currency: _currency,
				coupon: null,
				crossedOutPrice: crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice()
				);

			// GoldPackUnlimited is a different product from GoldPackTotalUnlimited, which the
			// remove-branding pack uses, and from GoldPackThroughExit, which the exit offer uses.
			var unlimitedOffer = new Offer(
				price: advancedSubscriptionPricesProvider.GetUnlimitedPeriodPrice(),
				product: Products.GoldPackUnlimited,
				packType: PackType.GoldPackOffers,
				offerType: OfferType.Unlimited,
				currency: _currency,
				coupon: null,
				crossedOutPrice: crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice()
				);

			return new IOffer[] { subscriptionShortPeriodOffer, subscriptionLongPeriodOffer, unlimitedOffer };
		}

		/// <summary>
		/// Unlike the other packs, this one uses the regular period prices and sets no crossed-out
		/// price. Its subscriptions are the "-sb" banner products, not the numbered promotion ones.
		/// </summary>
		public IEnumerable<IOffer> GetMegaPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider) {
			// The cast result is discarded, but the cast still runs. The mega pack therefore keeps
			// the same requirement as the other packs and throws InvalidCastException when the
			// provider lacks the crossed-out interface.
			_ = ((ICrossedOutSubscriptionPricesProvider) subscriptionPricesProvider);
			var advancedSubscriptionPricesProvider = ((IAdvancedSubscriptionPricesProvider) subscriptionPricesProvider);
			// Uses GetShortPeriodPrice rather than the initial price and passes no
			// crossedOutPrice. The offer's crossed-out value is whatever the SubscriptionOffer
			// constructor uses when that argument is omitted.
			var subscriptionShortPeriodOffer = new SubscriptionOffer(
				price: advancedSubscriptionPricesProvider.GetShortPeriodPrice(),
				product: Products.MegaPackSubscriptionShortPeriodWithBannerOffer,
				packType: PackType.MegaPackOffers,
				offerType: OfferType.SubscriptionShortPeriod,
				currency: _currency,
				coupon: null
				);

			var subscriptionLongPeriodOffer = new SubscriptionOffer(
				price: advancedSubscriptionPricesProvider.GetLongPeriodPrice(),
				product: Products.MegaPackSubscriptionLongPeriodWithBannerOffer,
				packType: PackType.MegaPackOffers,
				offerType: OfferType.SubscriptionLongPeriod,
				currency: _currency,
				coupon: null
				);

			// Built with the Offer constructor without a crossed-out price, matching the two
			// subscriptions above. The unlimited price call is the same one every other pack uses.
			var unlimitedOffer = new Offer(
				price: advancedSubscriptionPricesProvider.GetUnlimitedPeriodPrice(),
				product: Products.MegaPackUnlimited,
				packType: PackType.MegaPackOffers,
				offerType: OfferType.Unlimited,
				currency: _currency,
				coupon: null
				);

			return new IOffer[] { subscriptionShortPeriodOffer, subscriptionLongPeriodOffer, unlimitedOffer };
		}

		/// <summary>
		/// Same shape as the web pack. The unlimited offer uses Mp3PackForever, whose store id is
		/// "videotomp3forever".
		/// </summary>
		public IEnumerable<IOffer> GetMp3PackOffers(ISubscriptionPricesProvider subscriptionPricesProvider) {
			var crossedOutSubscriptionPricesProvider = ((ICrossedOutSubscriptionPricesProvider) subscriptionPricesProvider);
			var advancedSubscriptionPricesProvider = ((IAdvancedSubscriptionPricesProvider) subscriptionPricesProvider);
			// The mp3 subscriptions keep the numbered promotion products and initial prices, so
			// they carry the crossed-out prices that the mega pack leaves out.
			var subscriptionShortPeriodOffer = new SubscriptionOffer(
				price: advancedSubscriptionPricesProvider.GetInitialShortPeriodPrice(),
				product: Products.Mp3PackSubscriptionShortPeriodWithBannerOffer4,
				packType: PackType.Mp3PackOffers,
				offerType: OfferType.SubscriptionShortPeriod,
				currency: _currency,
				coupon: null,
				crossedOutPrice: crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice()
				);

			var subscriptionLongPeriodOffer = new SubscriptionOffer(
				price: advancedSubscriptionPricesProvider.GetInitialLongPeriodPrice(),
				product: Products.Mp3PackSubscriptionLongPeriodWithBannerOffer6,
				packType: PackType.Mp3PackOffers,
				offerType: OfferType.SubscriptionLongPeriod,
				currency: _currency,
				coupon: null,
				crossedOutPrice: crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice()
				);

			// Mp3PackForever fills the unlimited slot here. Its OfferType is Unlimited even though
			// its name does not follow the "Unlimited" pattern of the other packs.
			var unlimitedOffer = new Offer(
				price: advancedSubscriptionPricesProvider.GetUnlimitedPeriodPrice(),
				product: Products.Mp3PackForever,
				packType: PackType.Mp3PackOffers,
				offerType: OfferType.Unlimited,
				currency: _currency,
				coupon: null,
				crossedOutPrice: crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice()
				);

			return new IOffer[] { subscriptionShortPeriodOffer, subscriptionLongPeriodOffer, unlimitedOffer };
		}

		/// <summary>
		/// Same shape as the web pack, with subtitles pack products.
		/// </summary>
		public IEnumerable<IOffer> GetSubtitlesPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider) {
			var crossedOutSubscriptionPricesProvider = ((ICrossedOutSubscriptionPricesProvider) subscriptionPricesProvider);
			var advancedSubscriptionPricesProvider = ((IAdvancedSubscriptionPricesProvider) subscriptionPricesProvider);
			// The price calls match every other crossed-out pack. Only the products and
			// PackType.SubtitlesPackOffers set this pack apart.
			var subscriptionShortPeriodOffer = new SubscriptionOffer(
				price: advancedSubscriptionPricesProvider.GetInitialShortPeriodPrice(),
				product: Products.SubtitlesPackSubscriptionShortPeriodWithBannerOffer4,
				packType: PackType.SubtitlesPackOffers,
				offerType: OfferType.SubscriptionShortPeriod,
				currency: _currency,
				coupon: null,
				crossedOutPrice: crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice()
				);

			var subscriptionLongPeriodOffer = new SubscriptionOffer(
				price: advancedSubscriptionPricesProvider.GetInitialLongPeriodPrice(),
				product: Products.SubtitlesPackSubscriptionLongPeriodWithBannerOffer6,
				packType: PackType.SubtitlesPackOffers,
				offerType: OfferType.SubscriptionLongPeriod,
				currency: _currency,
				coupon: null,
				crossedOutPrice: crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice()
				);

			// As in the other crossed-out packs, the unlimited offer pairs GetUnlimitedPeriodPrice
			// with GetCrossedOutUnlimitedPeriodPrice.
			var unlimitedOffer = new Offer(
				price: advancedSubscriptionPricesProvider.GetUnlimitedPeriodPrice(),
				product: Products.SubtitlesPackUnlimited,
				packType: PackType.SubtitlesPackOffers,
				offerType: OfferType.Unlimited,
				currency: _currency,
				coupon: null,
				crossedOutPrice: crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice()
				);

			return new IOffer[] { subscriptionShortPeriodOffer, subscriptionLongPeriodOffer, unlimitedOffer };
		}

		/// <summary>
		/// Same shape as the web pack. The subscription products carry no "Pack" in their names but
		/// map to super speed ids.
		/// </summary>
		public IEnumerable<IOffer> GetSuperSpeedPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider) {
			var crossedOutSubscriptionPricesProvider = ((ICrossedOutSubscriptionPricesProvider) subscriptionPricesProvider);
			var advancedSubscriptionPricesProvider = ((IAdvancedSubscriptionPricesProvider) subscriptionPricesProvider);
			// Only the unlimited product further down keeps "Pack" in its name. The pack type is
			// SuperSpeedPackOffers for all three offers.
			var subscriptionShortPeriodOffer = new SubscriptionOffer(
				price: advancedSubscriptionPricesProvider.GetInitialShortPeriodPrice(),
				product: Products.SuperSpeedSubscriptionShortPeriodWithBannerOffer4,
				packType: PackType.SuperSpeedPackOffers,
				offerType: OfferType.SubscriptionShortPeriod,
				currency: _currency,
				coupon: null,
				crossedOutPrice: crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice()
				);

			var subscriptionLongPeriodOffer = new SubscriptionOffer(
				price: advancedSubscriptionPricesProvider.GetInitialLongPeriodPrice(),
				product: Products.SuperSpeedSubscriptionLongPeriodWithBannerOffer6,
				packType: PackType.SuperSpeedPackOffers,
				offerType: OfferType.SubscriptionLongPeriod,
				currency: _currency,
				coupon: null,
				crossedOutPrice: crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice()
				);

			// Keeps the crossed-out unlimited price, unlike the mega pack's unlimited offer.
			var unlimitedOffer = new Offer(
				price: advancedSubscriptionPricesProvider.GetUnlimitedPeriodPrice(),
				product: Products.SuperSpeedPackUnlimited,
				packType: PackType.SuperSpeedPackOffers,
				offerType: OfferType.Unlimited,
				currency: _currency,
				coupon: null,
				crossedOutPrice: crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice()
				);

			return new IOffer[] { subscriptionShortPeriodOffer, subscriptionLongPeriodOffer, unlimitedOffer };
		}

		/// <summary>
		/// The subscription products here are the unprefixed "Offer4" and "Offer6" values, which
		/// map to remove-branding ids. The unlimited offer uses GoldPackTotalUnlimited.
		/// </summary>
		public IEnumerable<IOffer> GetRemoveBrandingPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider) {
			var crossedOutSubscriptionPricesProvider = ((ICrossedOutSubscriptionPricesProvider) subscriptionPricesProvider);
			var advancedSubscriptionPricesProvider = ((IAdvancedSubscriptionPricesProvider) subscriptionPricesProvider);
			// The products carry no pack prefix, so within this factory
			// PackType.RemoveBrandingPackOffers is what marks these offers as remove-branding
			// ones.
			var subscriptionShortPeriodOffer = new SubscriptionOffer(
				price: advancedSubscriptionPricesProvider.GetInitialShortPeriodPrice(),
				product: Products.SubscriptionShortPeriodWithBannerOffer4,
				packType: PackType.RemoveBrandingPackOffers,
				offerType: OfferType.SubscriptionShortPeriod,
				currency: _currency,
				coupon: null,
				crossedOutPrice: crossedOutSubscriptionPricesProvider.GetCrossedOutShortPeriodPrice()
				);

			var subscriptionLongPeriodOffer = new SubscriptionOffer(
				price: advancedSubscriptionPricesProvider.GetInitialLongPeriodPrice(),
				product: Products.SubscriptionLongPeriodWithBannerOffer6,
				packType: PackType.RemoveBrandingPackOffers,
				offerType: OfferType.SubscriptionLongPeriod,
				currency: _currency,
				coupon: null,
				crossedOutPrice: crossedOutSubscriptionPricesProvider.GetCrossedOutLongPeriodPrice()
				);

			// The product uses the Gold pack naming, but the pack type stays
			// RemoveBrandingPackOffers, so this offer's product and pack type name different
			// packs.
			var unlimitedOffer = new Offer(
				price: advancedSubscriptionPricesProvider.GetUnlimitedPeriodPrice(),
				product: Products.GoldPackTotalUnlimited,
				packType: PackType.RemoveBrandingPackOffers,
				offerType: OfferType.Unlimited,
				currency: _currency,
				coupon: null,
				crossedOutPrice: crossedOutSubscriptionPricesProvider.GetCrossedOutUnlimitedPeriodPrice()
				);

			return new IOffer[] { subscriptionShortPeriodOffer, subscriptionLongPeriodOffer, unlimitedOffer };
		}

		/// <summary>
		/// A single unlimited offer, not a pack. It has PackType.None and its price comes from the
		/// given unlimited price provider.
		/// </summary>
		public IOffer GetPackThroughExitOffer(IUnlimitedPriceProvider exitOfferPriceProvider) {
			// Takes a plain IUnlimitedPriceProvider, so no cast is needed and no crossed-out price
			// is passed. PackType.None sets this offer apart from every pack array above.
			return new Offer(
				price: exitOfferPriceProvider.GetUnlimitedPrice(),
				product: Products.GoldPackThroughExit,
				packType: PackType.None,
				offerType: OfferType.Unlimited,
				currency: _currency,
				coupon: null);
		}

		/// <summary>
		/// A single unlimited offer for the super sale. Its product maps to the "dravotosupersale"
		/// store id.
		/// </summary>
		public IOffer GetSuperSalePackOffer(IUnlimitedPriceProvider superSalePriceProvider) {
			// Unlike the exit offer, this one has its own pack type, SuperSaleOffer. Its price
			// comes only from the given provider, independent of the subscription providers used
			// by the pack methods.
			return new Offer(
				price: superSalePriceProvider.GetUnlimitedPrice(),
				product: Products.GvcSale,
				packType: PackType.SuperSaleOffer,
				offerType: OfferType.Unlimited,
				currency: _currency,
				coupon: null);
		}
	}
}
