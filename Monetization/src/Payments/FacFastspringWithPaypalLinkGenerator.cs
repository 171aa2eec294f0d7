/*
 * Builds a checkout link the same way as the one-step generator, but through a two-step test-store
 * FastSpringPayment and with product ids ending in "ppt". The session id serves both as the
 * product path and as the payment's session guid.
 */
using Common.Tools;

namespace Monetization.Payments
{
	public class FacFastspringWithPaypalLinkGenerator : ILinkGenerator {
		public string GenerateLinkFor(IPaymentInfo paymentInfo) {
			var payment = FastSpringPayment.CreateTwoStepTestStorePayment(
				productId: GetProductId(paymentInfo.Offer.Product),
				webPaymentAnalyticsSender: null,
				orderPrice: paymentInfo.Offer.Price,
				productPath: paymentInfo.PaymentSessionId.ToString(),
				currencyCode: paymentInfo.Offer.Currency.ToCurrencyCode());

			payment.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);
			return payment.GenerateLink();
		}

	    /// <summary>
	    /// Unlimited and Year are the only mapped products; None throws InvalidOperationException
	    /// and any other value throws ArgumentOutOfRangeException.
	    /// </summary>
	    private static string GetProductId(Products product) {
			switch (product) {
				case Products.Unlimited:
					return "dravotoaudioconverterinfinitepackunlimitedppt";
				case Products.Year:
					return "dravotoaudioconverterinfinitepack1yearppt";
				case Products.None:
					throw new System.InvalidOperationException("Unknown product");
				default:
					throw new System.ArgumentOutOfRangeException();
			}
		}
	}
}
