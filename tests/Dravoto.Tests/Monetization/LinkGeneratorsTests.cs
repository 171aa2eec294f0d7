/*
 * Checks the URLs that each ILinkGenerator builds for pack offers. The class is its own
 * environment provider and always reports Staging. Generator picks an implementation by name, and
 * any other name gives the PayPal generator, whose HTTP handler answers with a fixed checkout URL.
 * Link pairs an offer with a fixed session Guid, which the tests expect as the referrer or
 * paymentSessionId. The tests cover every factory offer, split-test groups, store links, PayPal
 * query terms and refused products.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using Common.Tools;
using Monetization.Payments;
using Monetization.Payments.DefaultPaymentUriProviders;
using SplitTesting;
using SplitTesting.Tests;
using Xunit;

namespace Dravoto.Tests.Monetization
{
	public class LinkGeneratorsTests : IEnvironmentProvider
	{
		private static readonly Guid Session = new Guid("11111111-2222-3333-4444-555555555555");
		private readonly Prices _prices = new Prices();
		/// <summary>
		/// Every request gets the same 200 answer whose body is the checkout URL. The PayPal test
		/// expects that body back as the link and reads the recorded request queries.
		/// </summary>
		private readonly RecordingHandler _payPalService = new RecordingHandler(request => new HttpResponseMessage(HttpStatusCode.OK)
			{ Content = new StringContent("https://paypal.example/checkout/1") });

		/// <summary>
		/// Staging is why the contextual commerce links expected below start with the staging host
		/// over http.
		/// </summary>
		ApplicationEnvironment IEnvironmentProvider.GetEnvironment() => ApplicationEnvironment.Staging;

		private ILinkGenerator Generator(string name)
		{
			switch (name)
			{
				case "Fvc": return new FvcFastSpringLinkGenerator("DE", null, new DirectContextualCommerceUriProvider(this));
				case "Fvd": return new FvdFastSpringContextualCommerceLinkGenerator("DE", null, this);
				case "Fac": return new FacFastSpringLinkGenerator();
				case "FacWithPaypal": return new FacFastspringWithPaypalLinkGenerator();
				// Any name not matched above, such as "PayPal" in the tests, lands here.
				default: return new PayPalLinkGenerator(this, null, new HttpClient(_payPalService), "en-US", _prices);
			}
		}

		private static string Link(ILinkGenerator generator, IOffer offer) => generator.GenerateLinkFor(new PaymentInfo(Session, offer));

		/// <summary>
		/// Flattens every pack offer list, then the exit offer and the super sale offer, into one
		/// sequence in this order. The Fvc test relies on these positions.
		/// </summary>
		private static IEnumerable<IOffer> AllPackOffers(PackOffersFactory factory, Prices prices) =>
			new[] { factory.GetWebPackOffers(prices), factory.GetGoldPackOffers(prices), factory.GetMp3PackOffers(prices),
				factory.GetSubtitlesPackOffers(prices), factory.GetSuperSpeedPackOffers(prices), factory.GetRemoveBrandingPackOffers(prices),
				factory.GetMegaPackOffers(prices), new[] { factory.GetPackThroughExitOffer(prices), factory.GetSuperSalePackOffer(prices) } }
			.SelectMany(o => o);

		[Fact]
		public void FvcLinksOpenTheContextualCommercePageOfEachFactoryOffersProduct()
		{
			var generator = Generator("Fvc");
			var links = AllPackOffers(new PackOffersFactory(_prices), _prices).Select(o => Link(generator, o)).ToArray();

			// There are 23 offers in all. Index 15 is the one-month remove branding promotion, and
			// indexes 16 to 22 are checked by product name only.
			Assert.Equal(23, links.Length);
			// The query carries country, price, product name and the session as referrer. Price 11
			// is the initial short period price from Prices.
			Assert.Equal("http://staging-direct.shop.example/ContextualCommerce?country=DE&price=11"
				+ "&productName=dravoto-remove-branding-1-month-sub-promotion&referrer=" + Session, links[15]);
			Assert.Equal(new[] { "dravoto-remove-branding-6-month-sub-promotion", "dravotogoldpacktotalunlimited",
					"dravoto-mega-pack-1-month-sb", "dravoto-mega-pack-6-month-sb", "dravotovideoconvertermegapackunlimited",
					"dravoto-gold-pack-exit-offer", "dravotosupersale" },
				links.Skip(16).Select(l => HttpUtility.ParseQueryString(new Uri(l).Query)["productName"]));
		}

		[Theory]
		[InlineData(false, "fvd-premium-pack-subscription-1-month", "fvd-premium-pack-subscription-6-months")]
		[InlineData(true, "fvd-premium-pack-subscription-1-month-with-promotion", "fvd-premium-pack-subscription-6-months-with-promotion")]
		public void FvdSubscriptionLinksFollowTheSplitTestGroup(bool enabled, string shortId, string longId)
		{
			// The split-test group is assigned globally, so the finally block resets it to None
			// and other tests don't see it.
			SplitTests.Assign<AdvancedCrossSaleSplitTest>(enabled ? AdvancedCrossSaleSplitTest.Groups.Enabled : SplitTestGroup.None);
			try
			{
				var generator = Generator("Fvd");
				var ids = new FvdPackOffersFactory(_prices).GetPremiumPackOffers(_prices)
					.Select(o => HttpUtility.ParseQueryString(new Uri(Link(generator, o)).Query)["productName"]);

				// Only the two subscription product names change with the group; the unlimited one
				// is the same in both cases.
				Assert.Equal(new[] { shortId, longId, "dravotovideodownloaderpremiumpackunlimited" }, ids);
			}
			finally
			{
				SplitTests.Assign<AdvancedCrossSaleSplitTest>(SplitTestGroup.None);
			}
		}

		[Theory]
		[InlineData("Fac", Products.Year, "https://sites.fastspring.com/obsania/instant/dravotoaudioconverterinfinitepack1year?tags=total=995&currency=EUR&referrer=")]
		[InlineData("FacWithPaypal", Products.Unlimited, "https://sites.fastspring.com/obsania/product/dravotoaudioconverterinfinitepackunlimitedppt?tags=total=995&currency=EUR&referrer=")]
		public void AudioConverterLinksOpenTheStoreWithPriceCurrencyAndSession(string generator, Products product, string expectedStart)
		{
			// A price of 9.95 is expected as total=995 with currency EUR and the session as
			// referrer.
			var link = Link(Generator(generator), new Offer(9.95, product, PackType.Infinite, OfferType.OneYear, Currency.Euro, null));

			// Fac ends at the session, while FacWithPaypal is expected to append &mode=test.
			Assert.Equal(expectedStart + Session + (generator == "Fac" ? "" : "&mode=test"), link);
		}

		[Fact]
		public void PayPalLinkCarriesSubscriptionTermsForPromotionsAndTheExitOfferDiscount()
		{
			var factory = new PackOffersFactory(_prices);
			// The three gold pack offers and then the exit offer give four PayPal requests, in
			// this order.
			var offers = factory.GetGoldPackOffers(_prices).Concat(new[] { factory.GetPackThroughExitOffer(_prices) });

			foreach (var offer in offers)
				Assert.Equal("https://paypal.example/checkout/1", Link(Generator("PayPal"), offer));

			var queries = _payPalService.Requests.Select(r => HttpUtility.ParseQueryString(r.Request.RequestUri.Query)).ToArray();
			Assert.Equal(new[] { "dravoto-gold-pack-1-month-sub-promotion", "dravoto-gold-pack-6-months-sub-promotion",
				"dravotovideoconvertergoldpackunlimited", "dravoto-gold-pack-exit-offer" }, queries.Select(q => q["productId"]));
			// The expected prices are 11 and 12 for the promotional subscriptions, 3 for unlimited
			// and 5 for the exit offer.
			Assert.Equal(new[] { "11", "12", "3", "5" }, queries.Select(q => q["price"]));
			// The terms read first price|length|unit|later price: 11|1|M|1 means 11 for one month,
			// then 1. Offers without a first payment price map to null.
			Assert.Equal(new[] { "11|1|M|1", "12|6|M|2", null, null }, queries.Select(q => q["firstPaymentPrice"] == null ? null
				: string.Join("|", q["firstPaymentPrice"], q["firstPeriodLength"], q["firstPeriodTimeUnit"], q["afterPaymentPrice"])));
			// Only the exit offer is expected to carry a discount, of 10.
			Assert.Equal(new[] { "0", "0", "0", "10" }, queries.Select(q => q["discount"]));
			Assert.All(queries, q => Assert.Equal(("EUR", "en-US", Session.ToString()), (q["currency"], q["culture"], q["paymentSessionId"])));
		}

		[Theory]
		[InlineData("Fvc")]
		[InlineData("Fvd")]
		[InlineData("Fac")]
		[InlineData("FacWithPaypal")]
		[InlineData("PayPal")]
		public void NoProductAndUnmappedProductAreRefused(string generator)
		{
			Offer OfferFor(Products product) => new Offer(1, product, PackType.Gold, OfferType.OneYear, Currency.Usd, null);

			// For every generator, Products.None is expected to throw InvalidOperationException
			// and an unmapped product ArgumentOutOfRangeException.
			Assert.Throws<InvalidOperationException>(() => Link(Generator(generator), OfferFor(Products.None)));
			Assert.Throws<ArgumentOutOfRangeException>(() => Link(Generator(generator), OfferFor(Products.FvdKingLevel)));
			// The PayPal generator must refuse both before sending any request.
			Assert.Empty(_payPalService.Requests);
		}
	}
}
