namespace Monetization.Services.TextProviders.PackFeatures
{
    using System.Collections.Generic;

    /// <summary>
    /// The title and lines of a pack's feature list. Supplied by the library's caller.
    /// </summary>
    public interface IPackFeaturesTextProvider
    {
        string ExtraFeaturesTitle { get; }
        List<string> PackFeatures { get; }
    }
}
