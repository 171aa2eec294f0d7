/*
 * Supplies one-year and unlimited prices for the "Mega" pack. They are built lazily from remote
 * price data for the current country and cached for the instance's lifetime. The first price
 * request fetches the remote prices and builds a PackTwoPricesProvider from them together with the
 * four default figures. Later calls reuse both that provider and each price already read.
 */
using Common.Tools;
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;

namespace ProductUpdater.Model
{
    public class MegaPackTwoPricesProvider : IPackTwoPricesProvider
    {
        private readonly IRemotePricesGetter _remotePricesGetter;
        private IPackTwoPricesProvider _megaPackPricesProvider;
        private double? _unlimitedPrice;
        private double? _oneYearPrice;
        /// <summary>
        /// The four defaults are handed to PackTwoPricesProvider together with the extracted price
        /// information.
        /// </summary>
        private readonly double _defaultOneYearPrice = 39.00;
        private readonly double _defaultUnlimitedPrice = 69.00;
        private readonly double _defaultDiscountPrice = 10.99;
        private readonly double _defaultDiscount = 45.00;

        public MegaPackTwoPricesProvider(IRemotePricesGetter remotePricesGetter)
        {
            _remotePricesGetter = remotePricesGetter;
        }
        public double GetUnlimitedPrice()
        {
            // The assignment inside ?? stores the fetched price, so later calls skip the provider.
            return (_unlimitedPrice ?? (_unlimitedPrice = MegaPackPricesProvider.GetUnlimitedPrice())).Value;
        }

        public double GetOneYearPrice()
        {
            return (_oneYearPrice ?? (_oneYearPrice = MegaPackPricesProvider.GetOneYearPrice())).Value;
        }

        private IPackTwoPricesProvider MegaPackPricesProvider
        {
            get
            {
                if (_megaPackPricesProvider != null)
                    return _megaPackPricesProvider;

                // The remote fetch and the country lookup happen here, only on first access.
                var megaPackPriceInformations = new PriceExtractor(_remotePricesGetter.GetPrices(), GeoIpDataGetter.Instance.CurrentCountry, "Mega");

                _megaPackPricesProvider = new PackTwoPricesProvider(megaPackPriceInformations,
                    _defaultOneYearPrice,
                    _defaultUnlimitedPrice,
                    _defaultDiscountPrice,
                    _defaultDiscount);

                return _megaPackPricesProvider;
            }
        }
    }
}
