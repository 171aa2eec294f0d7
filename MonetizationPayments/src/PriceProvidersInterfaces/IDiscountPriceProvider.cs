/*
 * Supplies a discounted price together with the discount as an integer.
 */
namespace Monetization.Payments.PriceProvidersInterfaces
{
    public interface IDiscountPriceProvider
    {
        double GetDiscountPrice();
        int GetDiscount();
    }
}
