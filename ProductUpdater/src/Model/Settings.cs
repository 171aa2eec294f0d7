/*
 * Top-level settings object filled from a JSON string; each tray section and the display cap map
 * to their own JSON key.
 */
using Newtonsoft.Json;

namespace ProductUpdater.Model
{
    public class Settings
    {
        [JsonProperty("Real_Update_Tray")]
        public RealUpdateTray RealUpdateTray { get; set; }

        [JsonProperty("Fake_Update_Tray")]
        public FakeUpdateTray FakeUpdateTray { get; set; }

        [JsonProperty("Offer_Tray")]
        public OfferTray Offer { get; set; }

        [JsonProperty("OfferOnUnsubscribe_MaximumNumberOfDisplay")]
        public int OfferOnUnsubscribeMaximumNumberOfDisplay { get; set; }

        [JsonProperty("Gift_Tray")]
        public GiftTray Gift { get; set; }

        public Settings(string json)
        {
            // PopulateObject fills this instance in place; keys absent from the JSON leave
            // sections null and the int at 0.
            JsonConvert.PopulateObject(json, this);
        }

        /// <summary>
        /// Leaves every property unset, with null sections and a 0 cap.
        /// </summary>
        internal Settings()
        {
        }
    }
}
