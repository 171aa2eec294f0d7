/*
 * Builds a checkout link for a payment session. The offer's product is turned into a fixed product
 * id, a one-step FastSpringPayment is created with the offer's price and currency, and the session
 * id is attached before the link is generated.
 */
using Common.Tools;

namespace Monetization.Payments
{
	public class FacFastSpringLinkGenerator : ILinkGenerator {
		public string GenerateLinkFor(IPaymentInfo paymentInfo) {
			var payment = FastSpringPayment.CreateOneStepPayment(
				productId: GetProductId(paymentInfo.Offer.Product),
				webPaymentAnalyticsSender: null,
				orderPrice: paymentInfo.Offer.Price,
				productPath: paymentInfo.PaymentSessionId.ToString(),
				currencyCode: paymentInfo.Offer.Currency.ToCurrencyCode());

			payment.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);
			return payment.GenerateLink();
		}

	    /// <summary>
	    /// Only Unlimited and Year map to ids; None and every other value throw, so GenerateLinkFor
	    /// fails for them before any payment exists.
	    /// </summary>
	    private static string GetProductId(Products product) {
			switch (product) {
				case Products.Unlimited:
					return "dravotoaudioconverterinfinitepackunlimited";
				case Products.Year:
					return "dravotoaudioconverterinfinitepack1year";
				case Products.None:
					throw new System.InvalidOperationException("Unknown product");
				default:
					throw new System.ArgumentOutOfRangeException();
			}
		}
	}
}
