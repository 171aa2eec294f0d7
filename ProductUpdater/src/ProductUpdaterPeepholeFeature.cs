/*
 * Declares a command-line-based incomplete feature named "ProductUpdaterPeepholeFeature", which
 * App registers at startup.
 */
using Toggling;

namespace ProductUpdater
{
    public class ProductUpdaterPeepholeFeature : CommandLineBasedIncompleteFeature
    {
        public ProductUpdaterPeepholeFeature()
            : base("ProductUpdaterPeepholeFeature") { }
    }
}
