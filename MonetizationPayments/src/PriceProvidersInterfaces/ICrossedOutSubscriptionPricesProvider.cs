/*
 * Supplies crossed-out prices for the short, long and unlimited subscription periods.
 */
namespace Monetization.Payments.PriceProvidersInterfaces
{
    public interface ICrossedOutSubscriptionPricesProvider
    {
        double GetCrossedOutShortPeriodPrice();
        double GetCrossedOutLongPeriodPrice();
        double GetCrossedOutUnlimitedPeriodPrice();
    }
}
