/*
 * Builds checkout links for downloader products through DirectContextualCommercePayment, creating
 * a fresh DirectContextualCommerceUriProvider from the stored environment provider on every call.
 * Country and analytics sender are fixed at construction. For the two promotion subscription
 * products, the product id also depends on the current AdvancedCrossSaleSplitTest group, so the
 * same offer can produce different links for different groups.
 */
using System;
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;
using SplitTesting;
using SplitTesting.Tests;

namespace Monetization.Payments
{
	public class FvdFastSpringContextualCommerceLinkGenerator : ILinkGenerator {
		private readonly string _country;
		private readonly IWebPaymentAnalyticsSender _webPaymentAnalyticsSender;
		private readonly IEnvironmentProvider _environmentProvider;

		public FvdFastSpringContextualCommerceLinkGenerator(string country, IWebPaymentAnalyticsSender webPaymentAnalyticsSender, IEnvironmentProvider environmentProvider) {
			_country = country;
			_webPaymentAnalyticsSender = webPaymentAnalyticsSender;
			_environmentProvider = environmentProvider;
		}

		public string GenerateLinkFor(IPaymentInfo paymentInfo) {
			// A new provider is built for each link from the environment provider; nothing is
			// cached between calls.
			IUriProvider uriProvider = new DirectContextualCommerceUriProvider(_environmentProvider);
			var payment = new DirectContextualCommercePayment(
				webPaymentAnalyticsSender: _webPaymentAnalyticsSender,
				orderPrice: paymentInfo.Offer.Price,
				uriProvider: uriProvider,
				productId: GetProductId(paymentInfo.Offer.Product),
				country: _country);

			payment.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);
			return payment.GenerateLink();
		}

		private static string GetProductId(Products product) {
			switch (product) {
				// All three sale variants share one product id, so the generated link does not
				// tell them apart.
				case Products.PremiumPackOffersSale:
				case Products.PremiumPackOffersSale2:
				case Products.PremiumPackOffersSale3:
					return "premiumpacksale";
				case Products.PremiumPackUnlimited:
					return "dravotovideodownloaderpremiumpackunlimited";
				case Products.PremiumPack1Year:
					return "dravotovideodownloaderpremiumpack1year";
				case Products.PremiumConversionOfferUnlimited:
					return "premiumconversionunlimited";
				case Products.PremiumConversionOffer1Year:
					return "premiumconversion1year";
				case Products.FvdPremiumPackUnlimited:
					return "fvdpremiumpackunlimited";
				case Products.FvdPremiumPack1Year:
					return "fvdpremiumpack1year";
				case Products.FvdPremiumPack:
					return "fvdpremiumpack";
				case Products.RemoveBrandingWfOffers:
					return "dravotovideodownloaderremovebranding1month";
				case Products.PremiumPackWfOffers:
					return "dravotovideodownloaderpremiumpack1month";
				// The Enabled group selects the with-promotion id and any other group the plain
				// 1-month id. The group is read on each call, not at construction; the long-period
				// case below follows the same rule.
				case Products.ShortSubscriptionPeriodWithPromotion:
					return SplitTests.GetSplitTestGroupFor<AdvancedCrossSaleSplitTest>() == AdvancedCrossSaleSplitTest.Groups.Enabled
							   ? "fvd-premium-pack-subscription-1-month-with-promotion"
							   : "fvd-premium-pack-subscription-1-month";
				case Products.LongSubscriptionPeriodWithPromotion:
					return SplitTests.GetSplitTestGroupFor<AdvancedCrossSaleSplitTest>() == AdvancedCrossSaleSplitTest.Groups.Enabled
							   ? "fvd-premium-pack-subscription-6-months-with-promotion"
							   : "fvd-premium-pack-subscription-6-months";
				// None throws InvalidOperationException and any unmapped product throws
				// ArgumentOutOfRangeException, both before the payment is built.
				case Products.None:
					throw new InvalidOperationException("Unknown product");
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
