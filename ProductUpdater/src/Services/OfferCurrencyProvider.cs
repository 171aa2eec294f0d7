using System.Globalization;
using Monetization.Payments;

namespace ProductUpdater.Services
{
    /// <summary>
    /// Euro where the system's region pays in euros, else US dollars.
    /// </summary>
    public class OfferCurrencyProvider : IOfferCurrencyProvider
    {
        public Currency GetCurrency()
        {
            return RegionInfo.CurrentRegion.ISOCurrencySymbol == "EUR" ? Currency.Euro : Currency.Usd;
        }
    }
}
