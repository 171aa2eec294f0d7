/*
 * Sets up the video converter's gift experiment. The constructor builds a registry path ending in
 * Content, then creates a croupier from percentage weights and a random source. It combines the
 * croupier with registry-backed variant storage under that path to form the Gift experiment.
 */
using System.Collections.Generic;
using Common.Tools;
using FmUpdater;
using Toggling.Experiments;

namespace ProductUpdater.Model.Experiments
{
    public class VideoConverterExperiments
    {
        private readonly string _experimentRegistryPath;
        private const AppType _appType = AppType.DravotoVideoConverter;

        /// <summary>
        /// The setter is public, so the experiment built in the constructor can be replaced after
        /// construction.
        /// </summary>
        public IExperiment<GiftExperimentVariants> Gift { get; set; }

        public VideoConverterExperiments()
        {
            // This path must be set before InitExperiments runs, because the variant storage built
            // there reads it.
            _experimentRegistryPath = "Software\\Dravoto\\" + AppTypeExtension.GetString(_appType) + "\\Content";

            InitExperiments();
        }

        private void InitExperiments()
        {
            var giftCroupier = CreateCroupier();

            // The assigned variant is stored under LocalMachine in the converter's Content key.
            Gift = new GiftExperiment(new ExperimentVariants<GiftExperimentVariants>(),
                giftCroupier,
                new RegistryBasedVariantStorage(new Regedit(Hive.LocalMachine, _experimentRegistryPath)),
                new VariantConverter<GiftExperimentVariants>());

        }

         private EngagedCroupier<GiftExperimentVariants> CreateCroupier()
        {
            // An even 50/50 split between the two variants; the weights sum to 100.
            var offerAndGiftGroupPercent = new Dictionary<GiftExperimentVariants, int>
            {
                {GiftExperimentVariants.OfferAppear, 50},
                {  GiftExperimentVariants.OfferDissapear, 50 },
            };

            return new EngagedCroupier<GiftExperimentVariants>(offerAndGiftGroupPercent, new OrdinaryRandom());
        }
    }
}
