/*
 * Supplies the price of the one-year offer.
 */
namespace Monetization.Payments.PriceProvidersInterfaces
{
    public interface IOneYearPriceProvider
    {
        double GetOneYearPrice();
    }
}
