/*
 * Supplies the price of the unlimited offer.
 */
namespace Monetization.Payments.PriceProvidersInterfaces
{
    public interface IUnlimitedPriceProvider
    {
        double GetUnlimitedPrice();
    }
}
