/*
 * Copies each pair of the given dictionary, which must not be null, into a SettedVariant list at
 * construction and exposes that list through a fresh anonymous wrapper on each read. Unlike the
 * FVC start-session event, it keeps no creation time.
 */
using System.Collections.Generic;

namespace Analytics.Events.FVD
{
    public class FvdStartSessionEvent : IEvent
    {
        private readonly List<Common.RollExperimentEvent.SettedVariant> _settedVariants = new List<Common.RollExperimentEvent.SettedVariant>();

        public FvdStartSessionEvent(Dictionary<string, string> settedVariants)
        {
            foreach (var pair in settedVariants)
            {
                _settedVariants.Add(new Common.RollExperimentEvent.SettedVariant(pair.Key, pair.Value));
            }
        }

        public object Parameters
        {
            get
            {
                return new
                {
                    SettedVariants = _settedVariants
                };

            }
        }

    }
}
