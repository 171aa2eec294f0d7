/*
 * Discount offer design provider that returns DiscountOfferDesign.Default on every call, never
 * WithTimer.
 */
namespace Monetization.Services.DesignProviders
{
    using Model;

    public class GiraffeOfferDesignProvider : IDiscountOfferDesignProvider
    {
        public DiscountOfferDesign GetDiscountOfferDesign()
        {
            return DiscountOfferDesign.Default;
        }
    }
}
