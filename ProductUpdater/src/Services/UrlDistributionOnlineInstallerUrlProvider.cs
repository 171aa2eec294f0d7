/*
 * Fetches the online installer address from a release-distribution web API. It picks the
 * production or staging endpoint by environment, fills in the short app name and adds the user's
 * segment when there is one. It then reads the onlineInstallerUrl field from the JSON reply.
 */
using System;
using Common.Tools;
using Common.Tools.Web;
using Newtonsoft.Json.Linq;
using Toolbox.UriTools;

namespace ProductUpdater.Services
{
    public class UrlDistributionOnlineInstallerUrlProvider : IOnlineInstallerUrlProvider
    {
        private const string StagingDistributionUriTemplate =
            "http://staging-releases.dravoto.example/api/v1/products/{0}/installers/online";

        private const string ProductionDistributionUriTemplate =
            "https://releases.dravoto.example/api/v1/products/{0}/installers/online";

        private readonly IEnvironmentProvider _environmentProvider;
        private readonly string _shortAppName;
        private readonly IHttpClient _client;
        private readonly string _segment;

        public UrlDistributionOnlineInstallerUrlProvider(
            IEnvironmentProvider environmentProvider,
            string shortAppName,
            IHttpClient client,
            ISegmentProvider segmentProvider)
        {
            _environmentProvider = environmentProvider;
            _shortAppName = shortAppName;
            _client = client;
            // The segment is lower-cased once here, and a blank segment leaves the query
            // unchanged.
            _segment = segmentProvider.GetSegmentName().ToLower();
        }


        public Uri GetOnlineInstallerUrl()
        {
            var url = (_environmentProvider.GetEnvironment() == ApplicationEnvironment.Production
                ? string.Format(ProductionDistributionUriTemplate, _shortAppName)
                : string.Format(StagingDistributionUriTemplate, _shortAppName));
            // Adds the segment parameter, or replaces one already present.
            if(!string.IsNullOrWhiteSpace(_segment))
                url = url.AsUri().AddOrReplaceParam("segment", _segment).Please().AbsoluteUri;

            // Result blocks until the reply arrives and wraps any request failure in an
            // AggregateException.
            var jsonDocumentString = _client.GetStringAsync(url).Result;
            var jsonObject = JObject.Parse(jsonDocumentString);
            // A reply without this field yields a null token and a NullReferenceException.
            var urlValue = jsonObject["onlineInstallerUrl"].ToString();
            return new Uri(urlValue.Trim('\"', ' '));
        }
    }
}
