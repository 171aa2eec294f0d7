/*
 * Builds a checkout link for one store product, carrying the order price in cents plus optional
 * currency, referrer and test-mode parameters. The two factory methods differ only in the base
 * address and whether test mode is on. A plain constructor call leaves currency and product path
 * null, so the link omits those parameters.
 */
using System;
using System.Text;

namespace Common.Tools
{
    public class FastSpringPayment: IWebPayment
    {
        private double _price;
        private string _currencyCode;
        private string _userGuid;
        /// <summary>
        /// Appended straight after the base address; both factories pass the product id here.
        /// </summary>
        private string _urlEnd;
        /// <summary>
        /// Base address for the product page; the one-step factory replaces it with the
        /// instant-checkout base.
        /// </summary>
        private string _url = "https://sites.fastspring.com/obsania/product/";
        private string _productPath;
        private bool _testStore;

        public FastSpringPayment(string urlEnd, double price)
        {
            _urlEnd = urlEnd;
            _price = price;
        }

        /// <summary>
        /// One step: the link opens the store's instant checkout of the product.
        /// </summary>
        public static FastSpringPayment CreateOneStepPayment(string productId, IWebPaymentAnalyticsSender webPaymentAnalyticsSender,
            double orderPrice, string productPath, string currencyCode)
        {
            return new FastSpringPayment(productId, orderPrice)
            {
                _url = "https://sites.fastspring.com/obsania/instant/",
                _productPath = productPath,
                _currencyCode = currencyCode
            };
        }

        /// <summary>
        /// Two steps: the link opens the product page, in the store's test mode.
        /// </summary>
        public static FastSpringPayment CreateTwoStepTestStorePayment(string productId, IWebPaymentAnalyticsSender webPaymentAnalyticsSender,
            double orderPrice, string productPath, string currencyCode)
        {
            return new FastSpringPayment(productId, orderPrice)
            {
                _productPath = productPath,
                _currencyCode = currencyCode,
                _testStore = true
            };
        }

        /// <summary>
        /// The product path, when given, goes as the referrer, so the order can be traced by it.
        /// </summary>
        private string GenerateLink(double priceInDollars)
        {
            // Rounding is done on decimal with Math.Round's default to-even mode, so 12.345
            // becomes 12.34 and then 1234 cents, and 39.99 becomes 3999 cents.
            var priceInCents = Convert.ToInt32(Math.Round(Convert.ToDecimal(priceInDollars), 2) * 100);
            var builder = new StringBuilder(_url + _urlEnd);
            builder.Append("?");
            builder.Append("tags=total=" + priceInCents);
            if (_currencyCode != null)
                builder.Append("&currency=" + _currencyCode);
            if (_productPath != null)
                builder.Append("&referrer=" + Uri.EscapeDataString(_productPath));
            if (_testStore)
                builder.Append("&mode=test");
            return builder.ToString();
        }

        public string GenerateLink()
        {
            return GenerateLink(_price);
        }

        public void SetPaymentSessionGuid(Guid guid)
        {
        }

        public void SendAnalytics()
        {
        }
    }
}
