using Newtonsoft.Json.Linq;

namespace Monetization.Payments
{
    /// <summary>
    /// Reads one pack's prices for one country from a prices text shaped as
    /// { "Pack": { "Country": { "PriceKey": value } } }. A missing pack, country or key, or a text
    /// that is not JSON, gives the caller's default.
    /// </summary>
    public class PriceExtractor : IPriceExtractor
    {
        private readonly JToken _prices;

        public PriceExtractor(string pricesJson, string country, string packName)
        {
            try
            {
                _prices = country == null ? null : JObject.Parse(pricesJson)[packName]?[country];
            }
            catch (Newtonsoft.Json.JsonException)
            {
                _prices = null;
            }
        }

        public int GetValue(string priceKey, int defaultValue) => Get(priceKey, defaultValue);

        public double GetValue(string priceKey, double defaultValue) => Get(priceKey, defaultValue);

        public string GetValue(string priceKey, string defaultValue) => Get(priceKey, defaultValue);

        private T Get<T>(string priceKey, T defaultValue)
        {
            var value = _prices?[priceKey];
            return value == null || value.Type == JTokenType.Null ? defaultValue : value.Value<T>();
        }
    }
}
