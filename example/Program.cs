/*
 * Parses exactly three numbers in the invariant culture from the command line and builds mega pack
 * offers from them. It then prints one line per offer with the offer's analytics type, its price
 * and a link generated against the staging environment.
 */
using System;
using System.Globalization;
using System.Linq;
using Monetization.Payments;
using Monetization.Payments.DefaultPaymentUriProviders;

namespace Example
{
	/// <summary>Prints type, price and staging FastSpring link of each mega pack offer at the given prices.</summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			// An argument that fails to parse becomes null. For example "9,99" fails, because
			// NumberStyles.Float does not allow a thousands separator.
			var prices = args.Select(a => double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out var p) ? p : (double?) null).ToArray();
			// Exit code 1 for a wrong number of arguments or any value that did not parse; 0 after
			// printing.
			if (prices.Length != 3 || prices.Contains(null))
			{
				Console.Error.WriteLine("usage: Example.exe MONTH_PRICE SIX_MONTHS_PRICE UNLIMITED_PRICE");
				return 1;
			}

			var pricesProvider = new CommandLinePrices(prices[0].Value, prices[1].Value, prices[2].Value);
			var offers = new PackOffersFactory(pricesProvider).GetMegaPackOffers(pricesProvider);
			var linkGenerator = new FvcFastSpringLinkGenerator("US", null, new DirectContextualCommerceUriProvider(new StagingEnvironment()));
			foreach (var offer in offers)
			{
				var link = linkGenerator.GenerateLinkFor(new PaymentInfo(Guid.NewGuid(), offer));
				Console.WriteLine(string.Join(" ", offer.Type.ToAnalyticsString(), offer.Price.ToString(CultureInfo.InvariantCulture), link));
			}
			return 0;
		}
	}
}
