/*
 * Downloads the settings text from a URL and falls back to an embedded default when the web
 * request fails. The default turns off both the real and fake update trays. It enables the offer
 * tray two days after installation, with a five-minute gap before updates, and it has no gift
 * section.
 */
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Text;

namespace ProductUpdater.Services
{
    public class SettingsRetriever
    {
        /// <summary>
        /// The fake-tray figures here give the dispatcher a 22-second check interval: 10 seconds
        /// shown plus 0.2 minutes.
        /// </summary>
        private string _defaultSettings = @"{
                                                Real_Update_Tray: 
                                                    {
                                                        Enabled: false,
                                                        CycleIntervalInHours: 24,
                                                        ShowRepeatedly: true
                                                    },
                                                Fake_Update_Tray: 
                                                    {
                                                        Enabled: false,
                                                        IntervalBetweenProductsInMinutes: 0.2,
                                                        FakeUpdateTrayTimeShownInSec : 10,
                                                        CycleIntervalInDays: 14,
                                                        FakeUpdateFirstShownSinceDaysAfterInstallation : 1
                                                    },
                                                Offer_Tray:
                                                    {
                                                        Enabled: true,
                                                        ShowSinceDaysAfterInstallation: 2,
                                                        IntervalBetweenOfferAndUpdateInMinutes: 5
                                                    }
                                             }";

        public string GetSettings(string url)
        {
            // Request settings file
            var request = WebRequest.Create(url);
            // The response must arrive within 15 seconds; a timeout raises WebException, so the
            // default is returned.
            request.Timeout = 15000;
            try
            {
                // The body is read as UTF-8 whatever charset the response declares.
                using (var settingsResponse = request.GetResponse())
                using (var settingsResponseStream = settingsResponse.GetResponseStream())
                using (var settingsReader = new StreamReader(settingsResponseStream, Encoding.UTF8))
                    return settingsReader.ReadToEnd();
            }
            catch (WebException)
            {
                // Only WebException is caught, and WebRequest.Create sits outside the try, so a
                // malformed URL still throws.
                return _defaultSettings;
            }
        }
    }
}
