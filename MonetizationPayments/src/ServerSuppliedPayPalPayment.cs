/*
 * Asks a remote payment service for a PayPal link, sending the product, price, currency, culture,
 * session guid, discount and any subscription terms as a form-encoded query. A well-formed
 * absolute URI in a successful response is returned as it stands. Anything else raises an
 * analytics event and falls back to the default URI provider. SetPaymentSessionGuid must run
 * before GenerateLink for the session id to be sent.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.Http;
using Analytics;
using Analytics.Events.FVC;
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;

namespace Monetization.Payments
{
    /// <summary>
    /// PayPal payment whose link the payment service supplies for the product, price, currency,
    /// culture, payment session, discount and advanced subscription terms. When the service gives
    /// no link, the default URI provider's link is used and reported as a default PayPal link.
    /// </summary>
    public class ServerSuppliedPayPalPayment : IWebPayment
    {
        private readonly string _productId;
        private readonly double _price;
        private readonly string _culture;
        private readonly IAnalytics _analytics;
        private readonly HttpClient _httpClient;
        private readonly string _currencyCode;
        private readonly IUriProvider _defaultUriProvider;
        private readonly PayPalAdvancedSubscriptionModel _advancedSubscription;
        private readonly double _discount;
        private readonly string _serviceBaseUrl;
        /// <summary>
        /// The only mutable field; CreateQuery reads it when the link is built, not at
        /// construction.
        /// </summary>
        private Guid _paymentSessionGuid;

        /// <summary>
        /// Shorter form without subscription terms; it passes null, so CreateQuery sends only the
        /// six basic parameters.
        /// </summary>
        public ServerSuppliedPayPalPayment(string productId, double price, string culture,
            IWebPaymentAnalyticsSender webPaymentAnalyticsSender, IEnvironmentProvider environmentProvider,
            IAnalytics analytics, HttpClient httpClient, string currencyCode, IUriProvider defaultUriProvider,
            double discount)
            : this(productId, price, culture, webPaymentAnalyticsSender, environmentProvider, analytics, httpClient,
                currencyCode, defaultUriProvider, null, discount)
        {
        }

        public ServerSuppliedPayPalPayment(string productId, double price, string culture,
            IWebPaymentAnalyticsSender webPaymentAnalyticsSender, IEnvironmentProvider environmentProvider,
            IAnalytics analytics, HttpClient httpClient, string currencyCode, IUriProvider defaultUriProvider,
            PayPalAdvancedSubscriptionModel advancedSubscription, double discount)
        {
            _productId = productId;
            _price = price;
            _culture = culture;
            _analytics = analytics;
            _httpClient = httpClient;
            _currencyCode = currencyCode;
            _defaultUriProvider = defaultUriProvider;
            _advancedSubscription = advancedSubscription;
            _discount = discount;
            // Chosen once at construction, so this instance keeps that service base for its whole
            // life; any environment other than Production uses the staging service.
            _serviceBaseUrl = environmentProvider.GetEnvironment() == ApplicationEnvironment.Production
                                  ? "https://direct.shop.example"
                                  : "http://staging-direct.shop.example";
        }

        public string GenerateLink()
        {
            // Waits synchronously for the response. A transport failure throws an
            // AggregateException from Result; only an HTTP error status leads to the fallback.
            var response = _httpClient.GetAsync(_serviceBaseUrl + "/paypal?" + CreateQuery()).Result;
            // Trimmed so that surrounding whitespace or a trailing newline from the service does
            // not spoil the link; a non-success status yields no link, and the fallback runs.
            var link = response.IsSuccessStatusCode ? response.Content.ReadAsStringAsync().Result.Trim() : string.Empty;
            // Requires an absolute URI; a relative path or text containing spaces counts as no
            // link.
            if (Uri.IsWellFormedUriString(link, UriKind.Absolute))
            {
                return link;
            }

            // Raised only on the fallback path, so each event stands for a link the service did
            // not supply.
            _analytics.HandleEvent(new DefaultPaypalPaymentLinkGeneratedEvent());
            // The fallback model carries only price and product, leaving country and referrer
            // null. Its price is an invariant decimal such as "9.95", not cents.
            return _defaultUriProvider.ProvideUri(new PaymentQueryParametersModel
                                                      {
                                                          Price = ToInvariant(_price),
                                                          ProductName = _productId
                                                      }).AbsoluteUri;
        }

        public void SetPaymentSessionGuid(Guid guid)
        {
            _paymentSessionGuid = guid;
        }

        public void SendAnalytics()
        {
        }

        private string CreateQuery()
        {
            // Parameter names as sent. Numbers go through ToInvariant, so 4.99 is sent as 4.99
            // even under a comma-decimal culture.
            var query = new Dictionary<string, string>
                            {
                                { "productId", _productId },
                                { "price", ToInvariant(_price) },
                                { "currency", _currencyCode },
                                { "culture", _culture },
                                { "paymentSessionId", _paymentSessionGuid.ToString() },
                                { "discount", ToInvariant(_discount) }
                            };
            // The four subscription terms are added only when a model was given; otherwise the
            // query holds six parameters.
            if (_advancedSubscription != null)
            {
                query.Add("firstPaymentPrice", ToInvariant(_advancedSubscription.FirstPaymentPrice));
                query.Add("firstPeriodLength", _advancedSubscription.FirstPeriodLength.ToString(CultureInfo.InvariantCulture));
                query.Add("firstPeriodTimeUnit", _advancedSubscription.FirstPeriodTimeUnit);
                query.Add("afterPaymentPrice", ToInvariant(_advancedSubscription.AfterPaymentPrice));
            }
            // FormUrlEncodedContent percent-encodes each name and value and turns a space into
            // "+", and reading it back gives the finished query string.
            return new FormUrlEncodedContent(query).ReadAsStringAsync().Result;
        }

        /// <summary>
        /// The invariant culture keeps a dot as decimal separator, so 0.5 gives "0.5", never "0,5".
        /// </summary>
        private static string ToInvariant(double value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
