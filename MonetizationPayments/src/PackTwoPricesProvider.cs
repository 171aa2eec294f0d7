using Monetization.Payments.PriceProvidersInterfaces;

namespace Monetization.Payments
{
    /// <summary>
    /// One-year and unlimited prices of a pack, read under the keys "OneYear" and "Unlimited", each
    /// falling back to its given default. The discount defaults are taken but not offered here.
    /// </summary>
    public class PackTwoPricesProvider : IPackTwoPricesProvider
    {
        private readonly IPriceExtractor _extractor;
        private readonly double _defaultOneYearPrice;
        private readonly double _defaultUnlimitedPrice;

        public PackTwoPricesProvider(IPriceExtractor extractor, double defaultOneYearPrice, double defaultUnlimitedPrice,
            double defaultDiscountPrice, double defaultDiscount)
        {
            _extractor = extractor;
            _defaultOneYearPrice = defaultOneYearPrice;
            _defaultUnlimitedPrice = defaultUnlimitedPrice;
        }

        public double GetOneYearPrice() => _extractor.GetValue("OneYear", _defaultOneYearPrice);

        public double GetUnlimitedPrice() => _extractor.GetValue("Unlimited", _defaultUnlimitedPrice);
    }
}
