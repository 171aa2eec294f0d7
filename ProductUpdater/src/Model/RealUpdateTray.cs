/*
 * JSON-mapped settings sections for the gift, offer, real-update and fake-update tray
 * notifications. JsonProperty gives the JSON key of each property. Property initializers supply
 * defaults that stay in place when a key is absent from the data.
 */
using Newtonsoft.Json;

namespace ProductUpdater.Model
{
    [JsonObject]
    public class GiftTray
    {
        [JsonProperty("Enabled")]
        public bool IsEnabled { get; set; }

        [JsonProperty("ShowSinceDaysAfterClose")]
        public int ShowSinceDaysAfterClose { get; set; } = 3;

        [JsonProperty("TrayTimeShownInSec")]
        public double TrayTimeShownInSec { get; set; } = 60;
    }

    [JsonObject]
    public class OfferTray
    {
        [JsonProperty("Enabled")]
        public bool IsEnabled { get; set; }

        [JsonProperty("ShowSinceDaysAfterInstallation")]
        public int ShowSinceDaysAfterInstallation { get; set; } = 2;

        [JsonProperty("IntervalBetweenOfferAndUpdateInMinutes")]
        public double IntervalBetweenOfferAndUpdateInMinutes { get; set; } = 5;
    }

    [JsonObject]
    public class RealUpdateTray
    {
        [JsonProperty("CycleIntervalInHours")]
        public double CycleIntervalInHours { get; set; }

        [JsonProperty("ShowRepeatedly")]
        public bool ShowRepeatedly { get; set; }

        [JsonProperty("Enabled")]
        public bool IsEnabled { get; set; }
    }

    [JsonObject]
    public class FakeUpdateTray
    {
        /// <summary>
        /// The JSON key differs from the property name; the key must match the incoming data, and
        /// the property can be renamed without affecting the mapping.
        /// </summary>
        [JsonProperty("FakeUpdateFistShowInDays")]
        public double FakeUpdateFirstShownInDays { get; set; }

        [JsonProperty("CycleIntervalInDays")]
        public double CycleIntervalInDays { get; set; }

        [JsonProperty("IntervalBetweenProductsInMinutes")]
        public double IntervalBetweenProductsInMinutes { get; set; }

        [JsonProperty("Enabled")]
        public bool IsEnabled { get; set; }

        [JsonProperty("FakeUpdateTrayTimeShownInSec")]
        public int FakeUpdateTrayTimeShownInSec { get; set; }

        /// <summary>
        /// With Populate, a missing key sets -1 rather than leaving null; null results only when
        /// the JSON gives null explicitly.
        /// </summary>
        [System.ComponentModel.DefaultValue(-1)]
        [JsonProperty("UpdateDayOfWeek", DefaultValueHandling = DefaultValueHandling.Populate)]
        public int? UpdateDayOfWeek { get; set; }

        [JsonProperty("FakeUpdateFirstShownSinceDaysAfterInstallation")]
        public double FakeUpdateFirstShownSinceDaysAfterInstallation { get; set; } = 1;
    }
}
