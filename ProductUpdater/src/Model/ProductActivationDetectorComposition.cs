/*
 * Reports activation when any wrapped detector does, stopping at the first true result; with no
 * detectors it reports false.
 */
using System.Collections.Generic;
using System.Linq;

namespace ProductUpdater.Model
{
    public class ProductActivationDetectorComposition : IProductActivationDetector
    {
        private readonly IEnumerable<IProductActivationDetector> _detectors;

        public ProductActivationDetectorComposition(IEnumerable<IProductActivationDetector> detectors)
        {
            _detectors = detectors;
        }

        public bool UserHasActivatedProducts()
        {
            return _detectors.Any(d => d.UserHasActivatedProducts());
        }
    }
}
