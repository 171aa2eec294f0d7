/*
 * Produces a card payment link. The experiment retriever is asked first, and its redirect URI is
 * used whenever it is non-empty. Otherwise a default-link analytics event is raised, and the URI
 * provider builds the link from the country, the price in cents, the product and the user guid.
 */
using System;
using Analytics;
using Analytics.Events.FVC;
using Common.Tools;
using Monetization.Payments.DefaultPaymentUriProviders;

namespace Monetization.Payments.PaymentExperiment
{
    /// <summary>
    /// Card payment: the link of the remote experiment the user is in, else the store link from
    /// the URI provider, reported as a default card link.
    /// </summary>
    public class RemoteWebPayment : IWebPayment
    {
        private readonly string _fastSpringUrlEnd;
        private readonly double _paymentAmount;
        private readonly string _userGuid;
        private readonly string _country;
        private readonly IPaymentExperimentRetriever _experimentRetriever;
        private readonly IUriProvider _uriProvider;
        private readonly IAnalytics _analytics;

        public RemoteWebPayment(string fastSpringUrlEnd, double paymentAmount, string userGuid, string country,
            IPaymentExperimentRetriever experimentRetriever, IWebPaymentAnalyticsSender webPaymentAnalyticsSender,
            IUriProvider uriProvider, IExtendablePaymentParametersBuilder parametersBuilder, IAnalytics analytics)
        {
            _fastSpringUrlEnd = fastSpringUrlEnd;
            _paymentAmount = paymentAmount;
            _userGuid = userGuid;
            _country = country;
            _experimentRetriever = experimentRetriever;
            _uriProvider = uriProvider;
            _analytics = analytics;
        }

        public string GenerateLink()
        {
            // The fast-spring url end serves as the product name both here and in the fallback
            // link, and the user guid serves as the referrer.
            var experiment = _experimentRetriever.GetExperiment(_fastSpringUrlEnd, _paymentAmount, _country, _userGuid);
            if (!string.IsNullOrEmpty(experiment.RedirectUri))
            {
                return experiment.RedirectUri;
            }

            // Raised only on the fallback path, so each event stands for a link built without an
            // experiment.
            _analytics.HandleEvent(new DefaultCardPaymentLinkGeneratedEvent());
            // Rounds to two places in decimal before scaling, so 19.99 becomes 19.99m and then
            // 1999 with no binary-fraction error. Amounts of 21,474,836.48 or more do not fit in
            // Int32, and the conversion throws.
            var priceInCents = Convert.ToInt32(Math.Round(Convert.ToDecimal(_paymentAmount), 2) * 100);
            // Unlike the PayPal fallback, this price is a whole number of cents rather than a
            // decimal amount.
            return _uriProvider.ProvideUri(new PaymentQueryParametersModel
                                               {
                                                   Country = _country,
                                                   Price = priceInCents.ToString(),
                                                   ProductName = _fastSpringUrlEnd,
                                                   Referrer = _userGuid
                                               }).AbsoluteUri;
        }

        public void SetPaymentSessionGuid(Guid guid)
        {
        }

        public void SendAnalytics()
        {
        }
    }
}
