/*
 * Checks the offers that PackOffersFactory and FvdPackOffersFactory build from Prices. Offers
 * calls a factory method by name through reflection and rethrows the inner exception, so tests can
 * assert the method's own exception type. Gold and mega packs are expected to give short, long and
 * unlimited offers in that order, and single offers to use the unlimited price of 5. Two methods
 * are expected to reject a provider that implements only ISubscriptionPricesProvider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;
using Xunit;
using P = Monetization.Payments.Products;

namespace Dravoto.Tests.Monetization
{
	public class PackOffersFactoryTests
	{
		private readonly Prices _prices = new Prices();

		/// <summary>
		/// The expected order of offer types for every three-offer list checked here.
		/// </summary>
		private static readonly OfferType[] Types = { OfferType.SubscriptionShortPeriod, OfferType.SubscriptionLongPeriod, OfferType.Unlimited };

		[Theory]
		[InlineData("GetGoldPackOffers", PackType.GoldPackOffers, P.GoldPackSubscriptionShortPeriodWithBannerOffer4, P.GoldPackSubscriptionLongPeriodWithBannerOffer6, P.GoldPackUnlimited)]
		[InlineData("GetMegaPackOffers", PackType.MegaPackOffers, P.MegaPackSubscriptionShortPeriodWithBannerOffer, P.MegaPackSubscriptionLongPeriodWithBannerOffer, P.MegaPackUnlimited)]
		public void PackOffersAreShortLongAndUnlimitedWithThePacksProducts(string method, PackType pack, P shortProduct, P longProduct, P unlimitedProduct)
		{
			var offers = Offers(method, _prices);

			Assert.Equal(new[] { shortProduct, longProduct, unlimitedProduct }, offers.Select(o => o.Product).ToArray());
			Assert.All(offers, o => Assert.Equal(pack, o.Pack));
			Assert.All(offers, o => Assert.Equal(Currency.Euro, o.Currency));
			Assert.Equal(Types, offers.Select(o => o.Type).ToArray());
			// Mega pack offers are expected at the regular prices 1, 2 and 3 with a previous price
			// of 0. Gold pack offers use the initial prices 11 and 12, then 3 for unlimited, with
			// the crossed-out 21, 22 and 23 as previous prices.
			if (pack == PackType.MegaPackOffers)
			{
				Assert.Equal(new double[] { 1, 2, 3 }, offers.Select(o => o.Price).ToArray());
				Assert.Equal(new double[] { 0, 0, 0 }, offers.Select(o => o.PreviousPrice).ToArray());
			}
			else
			{
				Assert.Equal(new double[] { 11, 12, 3 }, offers.Select(o => o.Price).ToArray());
				Assert.Equal(new double[] { 21, 22, 23 }, offers.Select(o => o.PreviousPrice).ToArray());
			}
		}

		[Fact]
		public void SingleOffersAndDownloaderOffers()
		{
			var factory = new PackOffersFactory(_prices);
			var exit = factory.GetPackThroughExitOffer(_prices);
			var sale = factory.GetSuperSalePackOffer(_prices);
			var premium = new FvdPackOffersFactory(_prices).GetPremiumPackOffers(_prices).ToArray();

			// Both single offers cost 5, the value of GetUnlimitedPrice, and the exit offer has
			// PackType.None.
			Assert.Equal((5d, P.GoldPackThroughExit, PackType.None, OfferType.Unlimited), (exit.Price, exit.Product, exit.Pack, exit.Type));
			Assert.Equal((5d, P.GvcSale, PackType.SuperSaleOffer, OfferType.Unlimited), (sale.Price, sale.Product, sale.Pack, sale.Type));
			Assert.Equal(new[] { P.ShortSubscriptionPeriodWithPromotion, P.LongSubscriptionPeriodWithPromotion, P.PremiumPackUnlimited }, premium.Select(o => o.Product).ToArray());
			Assert.Equal(new double[] { 1, 2, 3 }, premium.Select(o => o.Price).ToArray());
			Assert.Equal(Types, premium.Select(o => o.Type).ToArray());
			Assert.All(premium, o => Assert.Equal(PackType.FvdPackOffers, o.Pack));
		}

		[Theory]
		[InlineData("GetWebPackOffers")]
		[InlineData("GetMegaPackOffers")]
		public void PlainSubscriptionProviderFailsTheCast(string method)
		{
			// PlainPrices lacks the richer price interfaces, and these methods are expected to
			// fail with InvalidCastException.
			Assert.Throws<InvalidCastException>(() => Offers(method, new PlainPrices()));
		}

		private IOffer[] Offers(string method, ISubscriptionPricesProvider prices)
		{
			try
			{
				// The factory instance always gets _prices; only the method argument varies.
				// Invoke wraps anything the method throws in TargetInvocationException.
				return ((IEnumerable<IOffer>) typeof(PackOffersFactory).GetMethod(method).Invoke(new PackOffersFactory(_prices), new object[] { prices })).ToArray();
			}
			catch (System.Reflection.TargetInvocationException e)
			{
				// Rethrowing the inner exception lets Assert.Throws see its real type instead of
				// the wrapper, though its stack trace restarts here.
				throw e.InnerException;
			}
		}

		/// <summary>
		/// Implements only the plain subscription interface, with the same regular prices as
		/// Prices.
		/// </summary>
		private class PlainPrices : ISubscriptionPricesProvider
		{
			public double GetShortPeriodPrice() => 1;
			public double GetLongPeriodPrice() => 2;
			public double GetUnlimitedPeriodPrice() => 3;
		}
	}
}
