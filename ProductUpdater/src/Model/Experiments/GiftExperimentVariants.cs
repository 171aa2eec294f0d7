/*
 * The two variants the gift experiment deals to a user and stores.
 */
namespace ProductUpdater.Model.Experiments
{
    public enum GiftExperimentVariants
    {
        OfferAppear,
        OfferDissapear
    }
}
