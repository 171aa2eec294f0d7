/*
 * Asks the direct-link service which payment experiment applies by sending a GET with the payment
 * details in the query and an optional X-Experiment header. A 301 or 302 answer that carries that
 * header yields the experiment key and the redirect target. Any other status yields a
 * PaymentExperiment made of two empty strings. The header lives in the injected HttpClient's
 * default headers, so AddExperimentHeader has to run before GetAsync on every call.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Web;
using Common.Tools;

namespace Monetization.Payments.PaymentExperiment
{
    public class RemotePaymentExperimentProvider : IExperimentProvider
    {
        private const string ExperimentHeader = "X-Experiment";
        private readonly HttpClient _httpClient;
        private readonly string _directLinkServiceBaseUrl;

        public RemotePaymentExperimentProvider(IEnvironmentProvider environmentProvider, HttpClient httpClient)
        {
            _httpClient = httpClient;
            // Every environment other than Production uses the staging host.
            _directLinkServiceBaseUrl = environmentProvider.GetEnvironment() == ApplicationEnvironment.Production
                                            ? "https://direct.shop.example"
                                            : "http://staging-direct.shop.example";
        }

        public PaymentExperiment ProvideExperiment(string productName, string paymentButton, double paymentAmount, string country, string referrer,string experimentValue)
        {
            // Text values are URL-encoded. The price uses the invariant culture, so 9.99 stays
            // 9.99 instead of 9,99 under a comma-decimal culture.
            string requestUri = string.Format("{0}/payment?", _directLinkServiceBaseUrl) +
                                 string.Format("productName={0}", HttpUtility.UrlEncode(productName)) +
                                 string.Format("&paymentButton={0}", HttpUtility.UrlEncode(paymentButton)) +
                                 string.Format("&price={0}", paymentAmount.ToString(CultureInfo.InvariantCulture)) +
                                 string.Format("&country={0}", HttpUtility.UrlEncode(country)) +
                                 string.Format("&referrer={0}", HttpUtility.UrlEncode(referrer));

            AddExperimentHeader(experimentValue);
            // A 301 or 302 only reaches the check below if the injected client does not follow
            // redirects itself. The response is disposed when the method returns.
            using var response = _httpClient.GetAsync(requestUri).Result;

            if (response.StatusCode == System.Net.HttpStatusCode.Redirect || response.StatusCode == System.Net.HttpStatusCode.MovedPermanently)
            {
                string newUri = string.Empty;
                string experimentKey = string.Empty;
                System.Collections.Generic.IEnumerable<string> expValues = null;
                // Without the header, both values stay empty even when a Location is present. With
                // the header but no Location, only the key is filled. A repeated header
                // contributes only its first value.
                if (response.Headers.TryGetValues(ExperimentHeader, out expValues))
                {
                    experimentKey = expValues.First();

                    if (response.Headers.Location != null)
                    {
                        newUri = response.Headers.Location.AbsoluteUri;
                    }
                }

                return new PaymentExperiment(experimentKey, newUri);
            }
            return new PaymentExperiment(string.Empty, string.Empty);
        }

        /// <summary>
        /// Clearing the previous value first stops values from piling up across calls, because Add
        /// on an existing header appends a further value. A null or empty experimentValue therefore
        /// sends no X-Experiment header.
        /// </summary>
        private void AddExperimentHeader(string experimentValue)
        {
            if (_httpClient.DefaultRequestHeaders.Contains(ExperimentHeader))
            {
                _httpClient.DefaultRequestHeaders.Remove(ExperimentHeader);
            }
            if (!string.IsNullOrEmpty(experimentValue))
            {
                _httpClient.DefaultRequestHeaders.Add(ExperimentHeader, experimentValue);
            }
        }
    }
}
