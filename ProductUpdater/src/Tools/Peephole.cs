using System;
using Toggling;

namespace ProductUpdater.Tools
{
    /// <summary>
    /// Writes the dispatcher's trace to standard output while ProductUpdaterPeepholeFeature is on.
    /// </summary>
    public class Peephole : IPeephole
    {
        public void WriteLine(string value)
        {
            if (IncompleteFeatures.IsEnabled<ProductUpdaterPeepholeFeature>())
            {
                Console.WriteLine(value);
            }
        }
    }
}
