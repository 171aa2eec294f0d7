/*
 * Checks that MegaPackTwoPricesProvider reads the one-year and unlimited prices from the JSON that
 * the test class returns as IRemotePricesGetter. It then checks the FastSpring link built for a
 * one-year offer at that price.
 */
using System;
using Common.Tools;
using ProductUpdater;
using Monetization.Payments;
using ProductUpdater.Model;
using Xunit;

namespace Dravoto.Tests.ProductUpdater
{
	public class MegaPackPricesTests : IRemotePricesGetter
	{
		private string _prices;

		string IRemotePricesGetter.GetPrices() => _prices;

		[Theory]
		[InlineData("{ Mega: { COUNTRY: { OneYear: 29.5, Unlimited: 59 } } }", 29.5, 59)]
		[InlineData("", 39, 69)]
		public void TrayOffer_SellsTheOneYearPriceOfTheUsersCountry_ElseTheDefault(string prices, double oneYear, double unlimited)
		{
			// COUNTRY becomes the geo-IP country, so the first case matches the user's own entry,
			// and the empty string falls back to 39 and 69.
			_prices = prices.Replace("COUNTRY", GeoIpDataGetter.Instance.CurrentCountry);
			var provider = new MegaPackTwoPricesProvider(this);

			Assert.Equal(oneYear, provider.GetOneYearPrice());
			Assert.Equal(unlimited, provider.GetUnlimitedPrice());

			var offer = new Offer(provider.GetOneYearPrice(), Products.Vc, PackType.mega, OfferType.common, Currency.Usd, "MEGA", 0d);
			var link = new ProductUpdaterFastSpringLinkGenerator().GenerateLinkFor(new PaymentInfo(Guid.NewGuid(), offer));
			// The link's total is in cents: 29.5 becomes 2950, and 39 becomes 3900.
			Assert.Equal($"https://sites.fastspring.com/obsania/product/dravotovideoconvertermegapack1year?tags=total={oneYear * 100}&currency=USD&coupon=MEGA", link);
		}
	}
}
