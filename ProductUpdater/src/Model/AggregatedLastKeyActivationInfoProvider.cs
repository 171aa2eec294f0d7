/*
 * Returns the latest activation time reported by any of several providers and ignores providers
 * that report none. With no providers, or no reported times, the generic Max yields null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ProductUpdater.Model
{
    public class AggregatedLastKeyActivationInfoProvider : ILastKeyActivationInfoProvider
    {
        private readonly IEnumerable<ILastKeyActivationInfoProvider> _providers;

        public AggregatedLastKeyActivationInfoProvider(IEnumerable<ILastKeyActivationInfoProvider> providers)
        {
            _providers = providers;
        }

        public DateTime? GetLastKeyActivationTime()
        {
            // Each provider is queried twice, once in the filter and once in the selector.
            return _providers.Where(o => o.GetLastKeyActivationTime().HasValue).Max(p => p.GetLastKeyActivationTime());
        }
    }
}
