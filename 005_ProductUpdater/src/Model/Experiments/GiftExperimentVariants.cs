namespace ProductUpdater.Model.Experiments
{
    public enum GiftExperimentVariants
    {
        OfferAppear,
        OfferDissapear,
        /// <summary>
        /// The variant that shows the gift.
        /// </summary>
        Active = OfferAppear
    }
}
