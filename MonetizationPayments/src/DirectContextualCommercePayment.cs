/*
 * Builds a contextual commerce payment link by handing the country, price, product id and session
 * guid to an IUriProvider and returning the absolute form of the URI it gives back.
 * SetPaymentSessionGuid should be called before GenerateLink, because the referrer is taken from
 * whatever guid is stored at the moment the link is built.
 */
using System;
using System.Globalization;
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;

namespace Monetization.Payments
{
    /// <summary>
    /// A contextual commerce link: the uri provider builds it from the country, the price, the
    /// product id and, as referrer, the payment session.
    /// </summary>
    public class DirectContextualCommercePayment
    {
        private readonly double _orderPrice;
        private readonly IUriProvider _uriProvider;
        private readonly string _productId;
        private readonly string _country;
        /// <summary>
        /// The only field that is not readonly; SetPaymentSessionGuid may change it after
        /// construction.
        /// </summary>
        private Guid _paymentSessionGuid;

        public DirectContextualCommercePayment(IWebPaymentAnalyticsSender webPaymentAnalyticsSender, double orderPrice,
            IUriProvider uriProvider, string productId, string country)
        {
            _orderPrice = orderPrice;
            _uriProvider = uriProvider;
            _productId = productId;
            _country = country;
        }

        public void SetPaymentSessionGuid(Guid guid)
        {
            _paymentSessionGuid = guid;
        }

        public string GenerateLink()
        {
            // The price is formatted with the invariant culture, so 9.95 is sent as "9.95" even
            // under a culture that writes "9,95".
            return _uriProvider.ProvideUri(new PaymentQueryParametersModel
            {
                Country = _country,
                Price = _orderPrice.ToString(CultureInfo.InvariantCulture),
                ProductName = _productId,
                Referrer = _paymentSessionGuid.ToString()
            }).AbsoluteUri;
        }
    }
}
