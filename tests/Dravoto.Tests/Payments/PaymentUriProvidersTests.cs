/*
 * Checks the URIs that the Fastspring and contextual commerce providers build from a
 * PaymentQueryParametersModel. The class supplies the offer currency through _currency, which each
 * case sets before the provider is made. The contextual commerce test writes the environment into
 * a per-user registry key, reads it through EnvironmentProvider, and deletes the key tree
 * afterwards.
 */
using System;
using Common.Tools;
using Microsoft.Win32;
using Monetization.Payments;
using Monetization.Payments.DefaultPaymentUriProviders;
using Xunit;

namespace Dravoto.Tests.Payments
{
	public class PaymentUriProvidersTests : IOfferCurrencyProvider
	{
		private const string EnvironmentKey = @"Software\DravotoPaymentUrisTest";
		private Currency _currency;

		Currency IOfferCurrencyProvider.GetCurrency() => _currency;

		/// <summary>
		/// Tags are escaped as total%3d999. Euro adds total_eur to the tags and currency=EUR at the
		/// end, a null referrer drops that parameter, and a referrer holding &amp; and = is escaped
		/// as one value.
		/// </summary>
		[Theory]
		[InlineData(Currency.Usd, null, "https://store.example/product/megapack?tags=total%3d999")]
		[InlineData(Currency.Usd, "user-1", "https://store.example/product/megapack?tags=total%3d999&referrer=user-1")]
		[InlineData(Currency.Euro, "user-1", "https://store.example/product/megapack?tags=total%3d999%2ctotal_eur%3d999&referrer=user-1&currency=EUR")]
		[InlineData(Currency.Usd, "a&b=c", "https://store.example/product/megapack?tags=total%3d999&referrer=a%26b%3dc")]
		public void FastspringUriCarriesTotalsReferrerAndCurrency(Currency currency, string referrer, string expected)
		{
			_currency = currency;
			var provider = new FastspringUriProvider(this, new Uri("https://store.example/product/"));

			var uri = provider.ProvideUri(new PaymentQueryParametersModel { Price = "999", ProductName = "megapack", Referrer = referrer });

			Assert.Equal(expected, uri.AbsoluteUri);
		}

		[Theory]
		[InlineData(null, "https://direct.shop.example/ContextualCommerce?")]
		[InlineData("Staging", "http://staging-direct.shop.example/ContextualCommerce?")]
		public void ContextualCommerceUrisUseTheEnvironmentsService(string environment, string expectedStart)
		{
			try
			{
				// With no value written, the key is absent and the production host over https is
				// expected; Staging switches to the staging host over http.
				if (environment != null)
				{
					using (var session = new Regedit(Hive.CurrentUser, EnvironmentKey).OpenSession())
					{
						session.SetValue("Environment", environment);
					}
				}
				var environmentProvider = new EnvironmentProvider(new Regedit(Hive.CurrentUser, EnvironmentKey));
				var parameters = new PaymentQueryParametersModel { Country = "DE", Price = "9.99", ProductName = "megapack", Referrer = "r" };
				const string query = "country=DE&price=9.99&productName=megapack&referrer=r";

				Assert.Equal(expectedStart + query,
					new DirectContextualCommerceUriProvider(environmentProvider).ProvideUri(parameters).AbsoluteUri);
				// The preselected variant is expected to give the same query with one parameter
				// appended.
				Assert.Equal(expectedStart + query + "&preselectedCrossSellItemsExperiment=OnePreselected",
					new DirectContextualCommercePreselectedCrossSellItemsUriProvider(environmentProvider).ProvideUri(parameters).AbsoluteUri);
			}
			finally
			{
				// Passing false means no exception when the key was never created, as in the null
				// case.
				Registry.CurrentUser.DeleteSubKeyTree(EnvironmentKey, false);
			}
		}
	}
}
