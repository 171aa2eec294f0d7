/*
 * Maps Currency.Euro to "EUR" and every other currency to "USD".
 */
namespace Monetization.Payments
{
    public static class CurrencyExtensions
    {
        public static string ToCurrencyCode(this Currency currency)
        {
            return currency == Currency.Euro ? "EUR" : "USD";
        }
    }
}
