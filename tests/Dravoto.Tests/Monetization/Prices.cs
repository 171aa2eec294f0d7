/*
 * Answers each price query with its own fixed number, so a test can tell from an offer's value
 * which query it came from.
 */
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;

namespace Dravoto.Tests.Monetization
{
	/// <summary>A caller's prices in euro: regular 1, 2, 3; initial 11, 12; crossed out 21, 22, 23; single offers 5.</summary>
	public class Prices : IAdvancedSubscriptionPricesProvider, ICrossedOutSubscriptionPricesProvider, IUnlimitedPriceProvider, IOfferCurrencyProvider
	{
		public double GetShortPeriodPrice() => 1;
		public double GetLongPeriodPrice() => 2;
		public double GetUnlimitedPeriodPrice() => 3;
		public double GetInitialShortPeriodPrice() => 11;
		public double GetInitialLongPeriodPrice() => 12;
		/// <summary>
		/// Lengths 1 and 6 with unit M appear in the PayPal first period terms as 1|M and 6|M.
		/// </summary>
		public int GetShortPeriodLength() => 1;
		public int GetLongPeriodLength() => 6;
		public string GetShortPeriodUnit() => "M";
		public string GetLongPeriodUnit() => "M";
		public double GetCrossedOutShortPeriodPrice() => 21;
		public double GetCrossedOutLongPeriodPrice() => 22;
		public double GetCrossedOutUnlimitedPeriodPrice() => 23;
		/// <summary>
		/// Single offers such as the exit offer and the super sale take this price.
		/// </summary>
		public double GetUnlimitedPrice() => 5;
		public Currency GetCurrency() => Currency.Euro;
	}
}
