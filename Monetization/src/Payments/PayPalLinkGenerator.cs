/*
 * Builds a PayPal payment link for an offer by handing its product id, price, currency, culture
 * and a fallback PayPal URL to ServerSuppliedPayPalPayment, tagged with the payment session id.
 * Promotional one- and six-month subscription products also get a first-period-then-recurring
 * price model read from the prices provider, and the gold pack exit product gets a fixed discount.
 * The fallback URL is the built-in default unless the constructor receives a non-blank
 * replacement.
 */
using System;
using System.Net.Http;
using Analytics;
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;
using Monetization.Payments.PriceProvidersInterfaces;

namespace Monetization.Payments
{
    public class PayPalLinkGenerator : ILinkGenerator
    {
        /// <summary>
        /// Passed through to every payment together with the analytics and HTTP client; this class
        /// only forwards them.
        /// </summary>
        private readonly IEnvironmentProvider _environmentProvider;
        private readonly IAnalytics _analytics;
        private readonly HttpClient _httpClient;
        private readonly string _applicationCulture;
        /// <summary>
        /// Optional, but the promotion subscription paths cast it to
        /// IAdvancedSubscriptionPricesProvider, so those products need a provider that implements
        /// that interface.
        /// </summary>
        private readonly ISubscriptionPricesProvider _pricesProvider;

        /// <summary>
        /// Fallback link handed to DefaultUriProvider for every payment: a one-time purchase URL
        /// with a fixed USD amount unless the constructor replaces it.
        /// </summary>
        private readonly string _paypalDefaultUriString = "https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&" +
                                                          "business=sales%40shop.example&" +
                                                          "item_name=Dravoto+Video+Converter+Mega+Pack+Unlimited&" +
                                                          "amount=99&lc=US&no_shipping=1&currency_code=USD";


        /// <summary>
        /// defaultPaypalLink replaces the built-in fallback only when it has non-whitespace
        /// content; null, empty or blank values keep the default. The link is parsed by new Uri on
        /// every GenerateLinkFor call, so a malformed replacement fails there rather than here.
        /// </summary>
        public PayPalLinkGenerator(IEnvironmentProvider environmentProvider, IAnalytics analytics, HttpClient httpClient, string applicationCulture,
            ISubscriptionPricesProvider pricesProvider = null,
            string defaultPaypalLink = null)
        {
            if (!string.IsNullOrWhiteSpace(defaultPaypalLink))
            {
                _paypalDefaultUriString = defaultPaypalLink;
            }

            _environmentProvider = environmentProvider;
            _analytics = analytics;
            _httpClient = httpClient;
            _applicationCulture = applicationCulture;
            _pricesProvider = pricesProvider;
        }

        /// <summary>
        /// Produces one link per call and builds fresh provider and payment objects each time;
        /// nothing is cached between calls.
        /// </summary>
        public string GenerateLinkFor(IPaymentInfo paymentInfo)
        {
            // A new fallback provider is built per call, so the URL string is parsed again each
            // time.
            var paypalNoSubscriptionProvider = new DefaultUriProvider(new Uri(_paypalDefaultUriString));
            // Null for products outside the promotion subscription lists; the payment is then
            // built with a null model.
            var advancedSubscription = GetAdvancedSubscription(paymentInfo);

            // Arguments are evaluated left to right, so GetProductId runs first and an unmapped
            // product throws before the discount lookup and before any payment object exists.
            var payment = new ServerSuppliedPayPalPayment(GetProductId(paymentInfo.Offer.Product),
                paymentInfo.Offer.Price, _applicationCulture,
                null, _environmentProvider, _analytics, _httpClient, paymentInfo.Offer.Currency.ToCurrencyCode(),
                paypalNoSubscriptionProvider,
                advancedSubscription,
                GetDiscountAmountForProduct(paymentInfo.Offer.Product)
            );
            
            // Set before GenerateLink so it is in place when the link is produced.
            payment.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);
            return payment.GenerateLink();
        }

        /// <summary>
        /// Fixed values rather than provider prices: a first payment of 0.95 covering a period of
        /// length 1 in unit "W", followed by 4.95.
        /// </summary>
        private PayPalAdvancedSubscriptionModel GetOneWeekSubscriptionForRegularPack()
        {
            return new PayPalAdvancedSubscriptionModel
            {
                FirstPaymentPrice = 0.95,
                FirstPeriodLength = 1,
                FirstPeriodTimeUnit = "W",
                AfterPaymentPrice = 4.95
            };
        }

        /// <summary>
        /// Builds the short-period model from the provider: the initial price, period length and
        /// unit for the first period, then the regular short-period price.
        /// </summary>
        private PayPalAdvancedSubscriptionModel GetOneMonthSubscriptionForRegularPack()
        {
            // A direct cast: a provider lacking the interface throws InvalidCastException, and a
            // null provider gives null, which fails at the first method call below.
            var subscriptionPricesProvider = (IAdvancedSubscriptionPricesProvider) _pricesProvider;
            return new PayPalAdvancedSubscriptionModel
            {
                FirstPaymentPrice = subscriptionPricesProvider.GetInitialShortPeriodPrice(),
                FirstPeriodLength = subscriptionPricesProvider.GetShortPeriodLength(),
                FirstPeriodTimeUnit = subscriptionPricesProvider.GetShortPeriodUnit(),
                AfterPaymentPrice = subscriptionPricesProvider.GetShortPeriodPrice()
            };
        }

        /// <summary>
        /// Long-period counterpart that reads the provider's Long values; it serves the six-month
        /// promotion products.
        /// </summary>
        private PayPalAdvancedSubscriptionModel GetSixMonthsSubscriptionForRegularPack()
        {
            var subscriptionPricesProvider = (IAdvancedSubscriptionPricesProvider) _pricesProvider;
            return new PayPalAdvancedSubscriptionModel
            {
                FirstPaymentPrice = subscriptionPricesProvider.GetInitialLongPeriodPrice(),
                FirstPeriodLength = subscriptionPricesProvider.GetLongPeriodLength(),
                FirstPeriodTimeUnit = subscriptionPricesProvider.GetLongPeriodUnit(),
                AfterPaymentPrice = subscriptionPricesProvider.GetLongPeriodPrice()
            };
        }

        /// <summary>
        /// Only the six one-month promotion products map to the short-period model and the six
        /// six-month promotion products to the long-period model. One-week and second-position
        /// promotions, and plain subscriptions, fall to default and get null.
        /// </summary>
        private PayPalAdvancedSubscriptionModel GetAdvancedSubscription(IPaymentInfo paymentInfo)
        {
            switch (paymentInfo.Offer.Product)
            {
                // Only these one-month promotion products use the provider's short-period prices;
                // other one-month variants fall through to default.
                case Products.DravotoRemoveBrandingSub1MPromotion:
                case Products.DravotoSubtitlesPackSub1MPromotion:
                case Products.DravotoWebPackSub1MPromotion:
                case Products.DravotoSuperSpeedPackSub1MPromotion:
                case Products.DravotoMP3PackSub1MPromotion:
                case Products.DravotoGoldPackSub1MPromotion:
                    return GetOneMonthSubscriptionForRegularPack();


                // The six-month promotion products use the long-period prices.
                case Products.DravotoRemoveBrandingSub6MPromotion:
                case Products.DravotoSubtitlesPackSub6MPromotion:
                case Products.DravotoWebPackSub6MPromotion:
                case Products.DravotoSuperSpeedPackSub6MPromotion:
                case Products.DravotoMP3PackSub6MPromotion:
                case Products.DravotoGoldPackSub6MPromotion:
                    return GetSixMonthsSubscriptionForRegularPack();

                // For example, a one-week promotion product reaches this point and returns null.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gives 10 for the gold pack exit product and 0 for every other product, so only that
        /// offer carries a discount into the payment.
        /// </summary>
        private static double GetDiscountAmountForProduct(Products product)
        {
            return product == Products.DravotoGoldPackExit ? 10 : 0;
        }

        /// <summary>
        /// Maps a product to the product id sent with the payment. Ids are not unique per enum
        /// value: for example, DravotoGoldPackSub1M and DravotoGoldPackSub1M1 both give
        /// "dravoto-gold-pack-1-month-sb". A new Products value needs a case here, or
        /// GenerateLinkFor throws.
        /// </summary>
        private static string GetProductId(Products product)
        {
            // A plain switch over the enum; the id strings follow no single pattern, so each must
            // be copied exactly when a case is added.
            switch (product)
            {
                case Products.Convert3GPinfinite:
                    return "dravotoaudioconverterinfinitepackunlimited";
                case Products.Convert3GPinfinite1Year:
                    return "dravotoaudioconverterinfinitepack1year";
                case Products.Dravoto_MegaPackUnlimited:
                    return "dravotovideoconvertermegapackunlimited";
                case Products.Dravoto_MegaPack1Year:
                    return "dravotovideoconvertermegapack1year";
                case Products.DravotoWebPack1Year:
                    return "dravotovideoconverterwebpack1year";
                case Products.DravotoWebPackUnlimited:
                    return "dravotovideoconverterwebpackunlimited";
                case Products.DravotoWebPackSale:
                    return "webpacksale";
                case Products.Dravoto_GoldPackUnlimited:
                    return "dravotovideoconvertergoldpackunlimited";
                case Products.Dravoto_GoldPack1Year:
                    return "dravotovideoconvertergoldpack1year";
                case Products.DravotoGoldPackSale85Lio:
                    return "goldpacksale85";
                case Products.DravotoKingLevel:
                    return "kinglevel";
                case Products.DravotoGoldPackExit:
                    return "dravoto-gold-pack-exit-offer";
                // The unlimited product and its upgrade variant share one id.
                case Products.Dravoto_GoldPackUnlimited2:
                case Products.DravotoGoldPackUnlimitedUpgrade:
                    return "dravotogoldpackunlimiteda";
                case Products.Dravoto_GoldPack1Year2:
                    return "dravotogoldpack1yeara";
                case Products.DravotoRemoveBrandingSale85Lio:
                    return "removebrandingsale85";
                case Products.DravotoSubtitlesPackUnlimited:
                    return "dravotovideoconvertersubtitlepackunlimited";
                case Products.DravotoSubtitlesPack1Year:
                    return "dravotovideoconvertersubtitle1year";
                case Products.DravotoSubtitlesPackSale85Lio:
                    return "subtitlespacksale85";
                case Products.DravotoSuperSpeedPackUnlimited:
                    return "superspeedpackunlimited";
                case Products.DravotoSuperSpeedPack1Year:
                    return "superspeedpack1year";
                case Products.DravotoSuperSpeedPackSale45Lio:
                    return "superspeedpacksale45";
                case Products.DravotoMP3PackUnlimited:
                    return "videotomp3forever";
                case Products.DravotoMP3Pack1Year:
                    return "videotomp31year";
                case Products.DravotoMP3PackSale85Lio:
                    return "conversiontomp3sale85";
                case Products.FVDPremiumPack:
                    return "fvdpremiumpack";
                case Products.FVDPremiumPackUnlimited:
                    return "dravotovideodownloaderpremiumpackunlimited";
                case Products.FVDPremiumPack1Year:
                    return "dravotovideodownloaderpremiumpack1year";
                // Three products share one id here, so the id alone does not tell them apart.
                case Products.FVDPremiumPackSale:
                case Products.FVDMftPack:
                case Products.FVDMftPackSale:
                    return "premiumpacksale";
                case Products.DravotoMP3PackPremiumUnlimited:
                    return "premiumconversionunlimited";
                case Products.DravotoMP3PackPremium1Year:
                    return "premiumconversion1year";
                case Products.FVDPremiumPackUnlimitedUpgrade:
                    return "fvdpremiumpackunlimited";
                case Products.FVDPremiumPack1YearUpgrade:
                    return "fvdpremiumpack1year";
                case Products.DravotoRemoveBrandingSubscription1Month:
                    return "dravotoremovebrandingsubscriptionfor1month";
                case Products.DravotoPremiumPackSubscription1Month:
                    return "dravotopremiumpacksubscriptionfor1month";
                case Products.FVDPremiumPackSubscription1Month:
                    return "fvd-premium-pack-subscription-1-month";
                case Products.FVDLatestProducts:
                    return "fvd-premium-pack-subscription-6-months";

                // From here on, each plain subscription product and its "1"-suffixed variant share
                // one id; for example, both six-month gold variants give the same six-month id.
                case Products.DravotoGoldPackSub1M:
                case Products.DravotoGoldPackSub1M1:
                    return "dravoto-gold-pack-1-month-sb";
                case Products.DravotoGoldPackSub6M:
                case Products.DravotoGoldPackSub6M1:
                    return "dravoto-gold-pack-6-month-sb";
                case Products.DravotoSuperSpeedPackSub1M:
                case Products.DravotoSuperSpeedPackSub1M1:
                    return "dravoto-super-speed-pack-1-month-sb";
                case Products.DravotoSuperSpeedPackSub6M:
                case Products.DravotoSuperSpeedPackSub6M1:
                    return "dravoto-super-speed-pack-6-month-sb";
                case Products.DravotoWebPackSub1M:
                case Products.DravotoWebPackSub1M1:
                    return "dravoto-web-pack-1-month-sb";
                case Products.DravotoWebPackSub6M:
                case Products.DravotoWebPackSub6M1:
                    return "dravoto-web-pack-6-month-sb";
                case Products.DravotoMegaPackSub1M:
                case Products.DravotoMegaPackSub1M1:
                    return "dravoto-mega-pack-1-month-sb";
                case Products.DravotoMegaPackSub6M:
                case Products.DravotoMegaPackSub6M1:
                    return "dravoto-mega-pack-6-months-sb";
                case Products.DravotoMP3PackSub1M:
                case Products.DravotoMP3PackSub1M1:
                    return "dravoto-mp3-1-month-sb";
                case Products.DravotoMP3PackSub6M:
                case Products.DravotoMP3PackSub6M1:
                    return "dravoto-mp3-6-month-sb";
                case Products.DravotoRemoveBrandingSub1M:
                case Products.DravotoRemoveBrandingSub1M1:
                // A sale product shares the regular one-month id, so the sale and the regular
                // purchase send the same id.
                case Products.DravotoRemoveBranding1MonthSubForSale50PercentList2:
                    return "dravoto-remove-branding-1-month-sb";
                case Products.DravotoRemoveBrandingSub6M:
                case Products.DravotoRemoveBrandingSub6M1:
                case Products.DravotoRemoveBranding6MonthSubForSale50PercenList2:
                    return "dravoto-remove-branding-6-month-sb";
                // Each promotion product gets its own id, separate from the plain subscription ids
                // above.
                case Products.DravotoRemoveBrandingSub1WPromotion:
                    return "dravoto-remove-branding-1-week-sub-promotion";
                case Products.DravotoRemoveBrandingSub1MPromotion:
                    return "dravoto-remove-branding-1-month-sub-promotion";
                case Products.DravotoRemoveBrandingSub1MSecondPositionPromotion:
                    return "dravoto-remove-branding-1-month-secondposition-sub-promotion";
                case Products.DravotoRemoveBrandingSub6MPromotion:
                    return "dravoto-remove-branding-6-month-sub-promotion";

                case Products.DravotoSubtitlesPackSub1M:
                case Products.DravotoSubtitlesPackSub1M1:
                    return "dravoto-subtitles-pack-1-month-sb";
                case Products.DravotoSubtitlesPackSub6M:
                case Products.DravotoSubtitlesPackSub6M1:
                    return "dravoto-subtitles-pack-6-month-sb";
                case Products.DravotoIntroOffer:
                    return "dravotosupersale";
                case Products.DravotoSubtitlesPackSub1WPromotion:
                    return "dravoto-subtitles-pack-1-week-sub-promotion";
                case Products.DravotoSubtitlesPackSub1MPromotion:
                    return "dravoto-subtitles-pack-1-month-sub-promotion";
                case Products.DravotoSubtitlesPackSub1MSecondPositionPromotion:
                    return "dravoto-subtitles-pack-1-month-secondposition-sub-promotion";
                case Products.DravotoSubtitlesPackSub6MPromotion:
                    return "dravoto-subtitles-pack-6-months-sub-promotion";
                case Products.DravotoWebPackSub1WPromotion:
                    return "dravoto-web-pack-1-week-sub-promotion";
                case Products.DravotoWebPackSub1MPromotion:
                    return "dravoto-web-pack-1-month-sub-promotion";
                case Products.DravotoWebPackSub1MSecondPositionPromotion:
                    return "dravoto-web-pack-1-month-secondposition-sub-promotion";
                case Products.DravotoWebPackSub6MPromotion:
                    return "dravoto-web-pack-6-months-sub-promotion";
                case Products.DravotoMP3PackSub1WPromotion:
                    return "dravoto-mp3-1-week-sub-promotion";
                case Products.DravotoMP3PackSub1MPromotion:
                    return "dravoto-mp3-1-month-sub-promotion";
                case Products.DravotoMP3PackSub1MSecondPronotion:
                    return "dravoto-mp3-1-month-secondposition-sub-promotion";
                case Products.DravotoMP3PackSub6MPromotion:
                    return "dravoto-mp3-6-months-sub-promotion";
                case Products.DravotoSuperSpeedPackSub1WPromotion:
                    return "dravoto-super-speed-pack-1-week-sub-promotion";
                case Products.DravotoSuperSpeedPackSub1MPromotion:
                    return "dravoto-super-speed-pack-1-month-sub-promotion";
                case Products.DravotoSuperSpeedPackSub1MSecondPositionPromotion:
                    return "dravoto-super-speed-pack-1-month-secondposition-sub-promotion";
                case Products.DravotoSuperSpeedPackSub6MPromotion:
                    return "dravoto-super-speed-pack-6-months-sub-promotion";
                case Products.DravotoGoldPackSub1WPromotion:
                    return "dravoto-gold-pack-1-week-sub-promotion";
                case Products.DravotoGoldPackSub1MPromotion:
                    return "dravoto-gold-pack-1-month-sub-promotion";
                case Products.DravotoGoldPackSub1MSecondPositionPromotion:
                    return "dravoto-gold-pack-1-month-secondposition-sub-promotion";
                case Products.DravotoGoldPackSub6MPromotion:
                    return "dravoto-gold-pack-6-months-sub-promotion";
                // Undefined is rejected with InvalidOperationException, while any value without a
                // case gets ArgumentOutOfRangeException, so a caller that catches one type will
                // not see the other.
                case Products.Undefined:
                    throw new InvalidOperationException("Unknown product");
                default:
                    throw new ArgumentOutOfRangeException("Product not found");
            }
        }
    }
}
