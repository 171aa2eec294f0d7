using Toggling.Experiments;

namespace ProductUpdater.Model.Experiments
{
    /// <summary>
    /// The gift experiment's variant: the stored one, or on the first launch a newly dealt one,
    /// which is then stored.
    /// </summary>
    public class GiftExperiment : IExperiment<GiftExperimentVariants>
    {
        private const string ExperimentName = "Gift";

        public GiftExperiment(ExperimentVariants<GiftExperimentVariants> variants, EngagedCroupier<GiftExperimentVariants> croupier,
            RegistryBasedVariantStorage storage, VariantConverter<GiftExperimentVariants> converter)
        {
            if (converter.TryConvertFromString(storage.GetVariant(ExperimentName), out var variant) && variants.Contains(variant))
            {
                Variant = variant;
                return;
            }

            IsFirstLaunched = true;
            Variant = croupier.Deal();
            storage.SaveVariant(ExperimentName, converter.ConvertToString(Variant));
        }

        public bool IsFirstLaunched { get; }

        public GiftExperimentVariants Variant { get; }
    }
}
