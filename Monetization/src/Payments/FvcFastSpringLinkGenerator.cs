/*
 * Builds checkout links for a large product catalogue through DirectContextualCommercePayment. The
 * country, analytics sender and URI provider are fixed at construction and reused for every link,
 * while the price, product and session id come from each payment info. GenerateLinkFor resolves
 * the product id before constructing the payment, so an unmapped product throws before any session
 * guid is set.
 */
using System;
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;

namespace Monetization.Payments
{
	public class FvcFastSpringLinkGenerator : ILinkGenerator {
		private readonly string _country;
		private readonly IWebPaymentAnalyticsSender _webPaymentAnalyticsSender;
		/// <summary>
		/// A single provider is given by the caller and shared by all generated payments, unlike
		/// the downloader generator, which builds a new provider on each call.
		/// </summary>
		private readonly IUriProvider _contextualCommerceUriProvider;

		/// <summary>
		/// Stores the arguments as given; the fields are readonly, so they stay the same for the
		/// generator's lifetime.
		/// </summary>
		public FvcFastSpringLinkGenerator(string country, IWebPaymentAnalyticsSender webPaymentAnalyticsSender, IUriProvider contextualCommerceUriProvider) {
			_country = country;
			_webPaymentAnalyticsSender = webPaymentAnalyticsSender;
			_contextualCommerceUriProvider = contextualCommerceUriProvider;
		}

		/// <summary>
		/// Named arguments are evaluated in the order written, so Price is read first and
		/// GetProductId runs next; an unmapped product throws before the payment object is created.
		/// </summary>
		public string GenerateLinkFor(IPaymentInfo paymentInfo) {
			var payment = new DirectContextualCommercePayment(
				webPaymentAnalyticsSender: _webPaymentAnalyticsSender,
				orderPrice: paymentInfo.Offer.Price,
				uriProvider: _contextualCommerceUriProvider,
				productId: GetProductId(paymentInfo.Offer.Product),
				country: _country);

			// The constructor takes no session id, so this call is the only place the session
			// reaches the payment, and it must come before GenerateLink.
			payment.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);
			return payment.GenerateLink();
		}

		/// <summary>
		/// Pure lookup from the product enum to the store's product id string. The ids follow
		/// several naming schemes, so a new entry should copy the scheme of its own product family
		/// rather than a general pattern; for example, GoldPack2 yields "goldpack2".
		/// </summary>
		private static string GetProductId(Products product) {
			switch (product) {
				// Perpetual and yearly packs use one concatenated lowercase id made of a prefix,
				// the pack name and "unlimited" or "1year".
				case Products.MegaPackUnlimited:
					return "dravotovideoconvertermegapackunlimited";
				case Products.MegaPack1Year:
					return "dravotovideoconvertermegapack1year";
				case Products.WebPackUnlimited:
					return "dravotovideoconverterwebpackunlimited";
				case Products.WebPack1Year:
					return "dravotovideoconverterwebpack1year";
				// Sale products map to short ids without the "dravotovideoconverter" prefix that
				// the pack ids carry.
				case Products.WebPackSale85:
					return "webpacksale";
				case Products.GoldPackUnlimited:
					return "dravotovideoconvertergoldpackunlimited";
				case Products.GoldPack1Year:
					return "dravotovideoconvertergoldpack1year";
				case Products.GoldPackSale85:
					return "goldpacksale85";
				// GoldPackTotal ids leave out the videoconverter segment that the other pack ids
				// carry between the prefix and the pack name.
				case Products.GoldPackTotalUnlimited:
					return "dravotogoldpacktotalunlimited";
				case Products.GoldPackTotal1Year:
					return "dravotogoldpacktotal1year";
				case Products.RemoveBrandingSale85:
					return "removebrandingsale85";
				case Products.SubtitlesPackUnlimited:
					return "dravotovideoconvertersubtitlepackunlimited";
				case Products.SubtitlesPack1Year:
					return "dravotovideoconvertersubtitle1year";
				case Products.SubtitleSale85:
					return "subtitlespacksale85";
				// SuperSpeed and Mp3 pack ids carry no prefix at all.
				case Products.SuperSpeedPackUnlimited:
					return "superspeedpackunlimited";
				case Products.SuperSpeedPack1Year:
					return "superspeedpack1year";
				case Products.SuperSpeedSale45:
					return "superspeedpacksale45";
				// Mp3 uses Forever instead of Unlimited, both in the enum name and in the id.
				case Products.Mp3PackForever:
					return "videotomp3forever";
				case Products.Mp3Pack1Year:
					return "videotomp31year";
				case Products.Conv2Sale85:
					return "conversiontomp3sale85";
				// GoldPack2 and GvcSale map to short standalone ids outside the pack naming.
				case Products.GoldPack2:
					return "goldpack2";
				case Products.GvcSale:
					return "dravotosupersale";
				case Products.GoldPackThroughExit:
					return "dravoto-gold-pack-exit-offer";
				// Subscription ids are hyphenated: the short period maps to "1-month" and the long
				// period to "6-month", and the WithBannerOffer variants add a trailing "-sb".
				case Products.GoldPackSubscriptionShortPeriodWithBannerOffer:
					return "dravoto-gold-pack-1-month-sb";
				case Products.GoldPackSubscriptionLongPeriodWithBannerOffer:
					return "dravoto-gold-pack-6-month-sb";
				case Products.GoldPackSubscriptionShortPeriod:
					return "dravoto-gold-pack-1-month";
				case Products.GoldPackSubscriptionLongPeriod:
					return "dravoto-gold-pack-6-month";
				case Products.SuperSpeedPackSubscriptionShortPeriodWithBannerOffer:
					return "dravoto-super-speed-pack-1-month-sb";
				case Products.SuperSpeedPackSubscriptionLongPeriodWithBannerOffer:
					return "dravoto-super-speed-pack-6-month-sb";
				case Products.SuperSpeedPackSubscriptionShortPeriod:
					return "dravoto-super-speed-pack-1-month";
				case Products.SuperSpeedPackSubscriptionLongPeriod:
					return "dravoto-super-speed-pack-6-month";
				case Products.WebPackSubscriptionShortPeriodWithBannerOffer:
					return "dravoto-web-pack-1-month-sb";
				case Products.WebPackSubscriptionShortPeriod:
					return "dravoto-web-pack-1-month";
				case Products.WebPackSubscriptionLongPeriodWithBannerOffer:
					return "dravoto-web-pack-6-month-sb";
				case Products.WebPackSubscriptionLongPeriod:
					return "dravoto-web-pack-6-month";
				case Products.MegaPackSubscriptionShortPeriodWithBannerOffer:
					return "dravoto-mega-pack-1-month-sb";
				case Products.MegaPackSubscriptionShortPeriod:
					return "dravoto-mega-pack-1-month";
				case Products.MegaPackSubscriptionLongPeriodWithBannerOffer:
					return "dravoto-mega-pack-6-month-sb";
				case Products.MegaPackSubscriptionLongPeriod:
					return "dravoto-mega-pack-6-month";
				case Products.Mp3PackSubscriptionShortPeriodWithBannerOffer:
					return "dravoto-mp3-1-month-sb";
				case Products.Mp3PackSubscriptionShortPeriod:
					return "dravoto-mp3-1-month";
				case Products.Mp3PackSubscriptionLongPeriodWithBannerOffer:
					return "dravoto-mp3-6-month-sb";
				case Products.Mp3PackSubscriptionLongPeriod:
					return "dravoto-mp3-6-month";
				case Products.RemoveBrandingPackSubscriptionShortPeriodWithBannerOffer:
					return "dravoto-remove-branding-1-month-sb";
				case Products.RemoveBrandingPackSubscriptionLongPeriodWithBannerOffer:
					return "dravoto-remove-branding-6-month-sb";
				case Products.RemoveBrandingPackSubscriptionShortPeriod:
					return "dravoto-remove-branding-1-month";
				case Products.RemoveBrandingPackSubscriptionLongPeriod:
					return "dravoto-remove-branding-6-month";
				case Products.SubtitlesPackSubscriptionShortPeriodWithBannerOffer:
					return "dravoto-subtitles-pack-1-month-sb";
				case Products.SubtitlesPackSubscriptionLongPeriodWithBannerOffer:
					return "dravoto-subtitles-pack-6-month-sb";
				case Products.SubtitlesPackSubscriptionShortPeriod:
					return "dravoto-subtitles-pack-1-month";
				case Products.SubtitlesPackSubscriptionLongPeriod:
					return "dravoto-subtitles-pack-6-month";
				// The second banner-offer remove-branding variants reuse the "-sb" ids with a
				// "-new" suffix, and the unlimited period gets its own "-new" id.
				case Products.RemoveBrandingPackSubscriptionShortPeriodWithBannerOffer2:
					return "dravoto-remove-branding-1-month-sb-new";
				case Products.RemoveBrandingPackSubscriptionLongPeriodWithBannerOffer2:
					return "dravoto-remove-branding-6-month-sb-new";
				case Products.RemoveBrandingPackSubscriptionUnlimitedPeriod:
					return "dravoto-remove-branding-unlimited-new";
				// Numbered banner offers 3 to 6 map to "sub-promotion" ids. Offer 3 is a 1-week
				// period, 4 and 5 are 1-month with 5 marked "secondposition", and 6 is the long
				// period. The unprefixed Subscription values belong to the remove-branding family.
				case Products.SubscriptionShortPeriodWithBannerOffer3:
					return "dravoto-remove-branding-1-week-sub-promotion";
				case Products.SubscriptionShortPeriodWithBannerOffer4:
					return "dravoto-remove-branding-1-month-sub-promotion";
				case Products.SubscriptionShortPeriodWithBannerOffer5:
					return "dravoto-remove-branding-1-month-secondposition-sub-promotion";
				// The long-period promotion id reads "6-month" for remove-branding but "6-months"
				// for every other family below, so ids must be copied exactly rather than derived.
				case Products.SubscriptionLongPeriodWithBannerOffer6:
					return "dravoto-remove-branding-6-month-sub-promotion";
				case Products.SubtitlesPackSubscriptionShortPeriodWithBannerOffer3:
					return "dravoto-subtitles-pack-1-week-sub-promotion";
				case Products.SubtitlesPackSubscriptionShortPeriodWithBannerOffer4:
					return "dravoto-subtitles-pack-1-month-sub-promotion";
				case Products.SubtitlesPackSubscriptionShortPeriodWithBannerOffer5:
					return "dravoto-subtitles-pack-1-month-secondposition-sub-promotion";
				case Products.SubtitlesPackSubscriptionLongPeriodWithBannerOffer6:
					return "dravoto-subtitles-pack-6-months-sub-promotion";
				case Products.WebPackSubscriptionShortPeriodWithBannerOffer3:
					return "dravoto-web-pack-1-week-sub-promotion";
				case Products.WebPackSubscriptionShortPeriodWithBannerOffer4:
					return "dravoto-web-pack-1-month-sub-promotion";
				case Products.WebPackSubscriptionShortPeriodWithBannerOffer5:
					return "dravoto-web-pack-1-month-secondposition-sub-promotion";
				case Products.WebPackSubscriptionLongPeriodWithBannerOffer6:
					return "dravoto-web-pack-6-months-sub-promotion";
				case Products.Mp3PackSubscriptionShortPeriodWithBannerOffer3:
					return "dravoto-mp3-1-week-sub-promotion";
				case Products.Mp3PackSubscriptionShortPeriodWithBannerOffer4:
					return "dravoto-mp3-1-month-sub-promotion";
				case Products.Mp3PackSubscriptionShortPeriodWithBannerOffer5:
					return "dravoto-mp3-1-month-secondposition-sub-promotion";
				case Products.Mp3PackSubscriptionLongPeriodWithBannerOffer6:
					return "dravoto-mp3-6-months-sub-promotion";
				case Products.SuperSpeedSubscriptionShortPeriodWithBannerOffer3:
					return "dravoto-super-speed-pack-1-week-sub-promotion";
				case Products.SuperSpeedSubscriptionShortPeriodWithBannerOffer4:
					return "dravoto-super-speed-pack-1-month-sub-promotion";
				case Products.SuperSpeedSubscriptionShortPeriodWithBannerOffer5:
					return "dravoto-super-speed-pack-1-month-secondposition-sub-promotion";
				case Products.SuperSpeedSubscriptionLongPeriodWithBannerOffer6:
					return "dravoto-super-speed-pack-6-months-sub-promotion";
				case Products.GoldPackSubscriptionShortPeriodWithBannerOffer3:
					return "dravoto-gold-pack-1-week-sub-promotion";
				case Products.GoldPackSubscriptionShortPeriodWithBannerOffer4:
					return "dravoto-gold-pack-1-month-sub-promotion";
				case Products.GoldPackSubscriptionShortPeriodWithBannerOffer5:
					return "dravoto-gold-pack-1-month-secondposition-sub-promotion";
				case Products.GoldPackSubscriptionLongPeriodWithBannerOffer6:
					return "dravoto-gold-pack-6-months-sub-promotion";
				// None is rejected with InvalidOperationException. Any enum value without a case,
				// including one added to Products later, falls through to
				// ArgumentOutOfRangeException naming the product parameter.
				case Products.None:
					throw new InvalidOperationException("Unknown product");
				default:
					throw new ArgumentOutOfRangeException("product", "Product not found");
			}
		}
	}
}
