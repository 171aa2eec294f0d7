using System.Net;
using Common.Tools;

namespace ProductUpdater
{
    /// <summary>
    /// Downloads the video converter's prices text from the price host of the current environment.
    /// A failed download gives an empty text, so the callers' default prices apply.
    /// </summary>
    public class FvcRemotePricesGetter : IRemotePricesGetter
    {
        private const string ProductionPricesUrl = "https://prices.dravoto.example/fvc/prices.json";
        private const string StagingPricesUrl = "http://staging-prices.dravoto.example/fvc/prices.json";
        private readonly IEnvironmentProvider _environmentProvider;

        public FvcRemotePricesGetter(IEnvironmentProvider environmentProvider)
        {
            _environmentProvider = environmentProvider;
        }

        public string GetPrices()
        {
            var url = _environmentProvider.GetEnvironment() == ApplicationEnvironment.Production ? ProductionPricesUrl : StagingPricesUrl;
            try
            {
                using (var webClient = new WebClient())
                {
                    return webClient.DownloadString(url);
                }
            }
            catch (WebException)
            {
                return string.Empty;
            }
        }
    }
}
