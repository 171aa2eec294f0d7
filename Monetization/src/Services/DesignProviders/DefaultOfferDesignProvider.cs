/*
 * Offer design provider that returns OfferDesign.Default on every call.
 */
namespace Monetization.Services.DesignProviders
{
    using Model;

    public class DefaultOfferDesignProvider : IOfferDesignProvider
    {
        public OfferDesign GetOfferDesign()
        {
            return OfferDesign.Default;
        }
    }
}
