using System;
using Common.Tools;
using Monetization.Payments;

namespace ProductUpdater.Model
{
    /// <summary>
    /// FastSpring link for the tray offer and the unsubscribe offer: the product's store page at the
    /// offer's price and currency, with the offer's coupon when it has one.
    /// </summary>
    public class ProductUpdaterFastSpringLinkGenerator : ILinkGenerator
    {
        public string GenerateLinkFor(IPaymentInfo paymentInfo)
        {
            var payment = new FastSpringPayment(GetProductId(paymentInfo.Offer.Product), paymentInfo.Offer.Price);
            payment.SetPaymentSessionGuid(paymentInfo.PaymentSessionId);
            var link = payment.GenerateLink() + "&currency=" + paymentInfo.Offer.Currency.ToCurrencyCode();
            var coupon = paymentInfo.Offer.Coupon;
            return string.IsNullOrEmpty(coupon) ? link : link + "&coupon=" + Uri.EscapeDataString(coupon);
        }

        private static string GetProductId(Products product)
        {
            switch (product)
            {
                case Products.Vc:
                    return "dravotovideoconvertermegapack1year";
                case Products.GvcSale:
                    return "dravotosupersale";
                default:
                    throw new ArgumentOutOfRangeException(nameof(product), product, null);
            }
        }
    }
}
