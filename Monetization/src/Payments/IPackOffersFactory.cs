/*
 * Builds purchasable offers for each pack from price providers. The per-pack methods take a
 * subscription price provider and return a sequence of offers, while the exit offer and super sale
 * methods take an unlimited price provider and return a single offer, so callers of those two get
 * no list to choose from.
 */
namespace Monetization.Payments
{
    using System.Collections.Generic;
    using PriceProvidersInterfaces;

    public interface IPackOffersFactory
    {
        IEnumerable<IOffer> GetWebPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
        IEnumerable<IOffer> GetGoldPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
        IEnumerable<IOffer> GetMp3PackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
        IEnumerable<IOffer> GetSubtitlesPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
        IEnumerable<IOffer> GetSuperSpeedPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
        IEnumerable<IOffer> GetRemoveBrandingPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
        IEnumerable<IOffer> GetMegaPackOffers(ISubscriptionPricesProvider subscriptionPricesProvider);
        IOffer GetPackThroughExitOffer(IUnlimitedPriceProvider exitOfferPriceProvider);
        IOffer GetSuperSalePackOffer(IUnlimitedPriceProvider superSalePriceProvider);
    }
}
