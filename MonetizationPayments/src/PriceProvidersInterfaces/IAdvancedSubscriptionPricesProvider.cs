/*
 * Adds initial short and long period prices to subscription prices, plus each period's length and
 * unit.
 */
using System;

namespace Monetization.Payments.PriceProvidersInterfaces
{
    public interface IAdvancedSubscriptionPricesProvider : ISubscriptionPricesProvider
    {
        double GetInitialShortPeriodPrice();
        double GetInitialLongPeriodPrice();

        int GetShortPeriodLength();
        int GetLongPeriodLength();

        String GetLongPeriodUnit();
        String GetShortPeriodUnit();
    }
}
