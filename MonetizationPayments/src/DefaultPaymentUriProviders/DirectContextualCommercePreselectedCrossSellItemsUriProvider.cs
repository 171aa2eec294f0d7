/*
 * Builds a link to the /ContextualCommerce page of the direct shop, picking the production or
 * staging host once at construction. Each call form-encodes the country, price, product name and
 * referrer from the query model. It also adds a fixed
 * preselectedCrossSellItemsExperiment=OnePreselected pair, which is the only difference from
 * DirectContextualCommerceUriProvider.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Common.Tools;

namespace Monetization.Payments.DefaultPaymentUriProviders
{
    public class DirectContextualCommercePreselectedCrossSellItemsUriProvider : IUriProvider
    {
        private readonly Uri _baseUri;

        public DirectContextualCommercePreselectedCrossSellItemsUriProvider(IEnvironmentProvider environmentProvider)
        {
            // Every environment other than Production gets the staging host.
            _baseUri = environmentProvider.GetEnvironment() == ApplicationEnvironment.Production
                           ? new Uri("https://direct.shop.example")
                           : new Uri("http://staging-direct.shop.example");
        }

        public Uri ProvideUri(PaymentQueryParametersModel queryParameters)
        {
            // FormUrlEncodedContent escapes keys and values and turns spaces into '+', so
            // productName "Mega Pack" becomes productName=Mega+Pack. Its content is read by
            // blocking on .Result because ProvideUri returns a Uri synchronously.
            return new UriBuilder(_baseUri)
                        {
                            Path = "/ContextualCommerce",
                            Query = new FormUrlEncodedContent(new Dictionary<string, string>
                                                                  {
                                                                      { "country", queryParameters.Country },
                                                                      { "price", queryParameters.Price },
                                                                      { "productName", queryParameters.ProductName },
                                                                      { "referrer", queryParameters.Referrer },
                                                                      { "preselectedCrossSellItemsExperiment", "OnePreselected" }
                                                                  }).ReadAsStringAsync().Result
                        } .Uri;
        }
    }
}
