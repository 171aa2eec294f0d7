/*
 * Offer design provider for the mega pack that returns OfferDesign.Default each time.
 */
namespace Monetization.Services.DesignProviders
{
    using Model;

    public class MegaPackOfferDesignProvider : IOfferDesignProvider
    {
        public OfferDesign GetOfferDesign()
        {
            return OfferDesign.Default;
        }
    }
}
