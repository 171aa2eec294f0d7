/*
 * Builds the premium pack offers from prices given by a subscription price provider.
 */
namespace Monetization.Payments
{
    using System.Collections.Generic;
    using PriceProvidersInterfaces;

    public interface IFvdPackOffersFactory
    {
        IEnumerable<IOffer> GetPremiumPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
    }
}
