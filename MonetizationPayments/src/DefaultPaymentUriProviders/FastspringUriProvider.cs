/*
 * Builds a card-checkout link by appending the product name to the base URI's path and attaching a
 * query string assembled by hand. The price goes into a tags value. A second total_eur tag and a
 * currency parameter are added when the currency provider reports Euro. A non-empty referrer is
 * URL-encoded and added too.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;

namespace Monetization.Payments.DefaultPaymentUriProviders
{
    public class FastspringUriProvider : IUriProvider
    {
        private readonly IOfferCurrencyProvider _currencyProvider;
        private readonly Uri _baseUri;

        public FastspringUriProvider(IOfferCurrencyProvider currencyProvider, Uri baseUri)
        {
            _currencyProvider = currencyProvider;
            _baseUri = baseUri;
        }

        public Uri ProvideUri(PaymentQueryParametersModel queryParameters)
        {
            var currency = _currencyProvider.GetCurrency();
            // With price "20" in Euro, tags grows to "total=20,total_eur=20" and is then encoded
            // to total%3d20%2ctotal_eur%3d20.
            var queryValues = new Dictionary<string, string>
                                  {
                                      { "tags", string.Format("total={0}", queryParameters.Price) }
                                  };

            if (currency == Currency.Euro)
            {
                queryValues["tags"] += string.Format(",total_eur={0}", queryParameters.Price);
            }
            if (!string.IsNullOrEmpty(queryParameters.Referrer))
            {
                queryValues["referrer"] = HttpUtility.UrlEncode(queryParameters.Referrer);
            }
            if (currency == Currency.Euro)
            {
                queryValues.Add("currency", currency.ToCurrencyCode());
            }

            // Encoding runs only after every tag is appended, so the '=' and ',' inside the value
            // are escaped exactly once.
            queryValues["tags"] = HttpUtility.UrlEncode(queryValues["tags"]);
            string queryString = CreateQueryString(queryValues);

            // Path.Combine adds the product name after the base path, so a base path ending in '/'
            // gives base path plus product name.
            return new UriBuilder(_baseUri)
                        {
                            Path = Path.Combine(_baseUri.LocalPath, queryParameters.ProductName),
                            Query = queryString
                        } .Uri;
        }

        /// <summary>
        /// Writes each pair as key=value joined by '&amp;' without escaping anything, so every
        /// value must already be encoded.
        /// </summary>
        private string CreateQueryString(Dictionary<string, string> queryDict)
        {
            return string.Join("&", queryDict.Select(s => string.Format("{0}={1}", s.Key, s.Value)));
        }
    }
}
