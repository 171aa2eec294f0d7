/*
 * Supplies an OfferDesign from the Model namespace on request.
 */
namespace Monetization.Services.DesignProviders
{
    using Model;

    public interface IOfferDesignProvider
    {
        OfferDesign GetOfferDesign();
    }
}
