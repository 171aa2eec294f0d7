/*
 * Supplies a DiscountOfferDesign from the Model namespace on request.
 */
namespace Monetization.Services.DesignProviders
{
    using Model;

    public interface IDiscountOfferDesignProvider
    {
        DiscountOfferDesign GetDiscountOfferDesign();
    }
}
