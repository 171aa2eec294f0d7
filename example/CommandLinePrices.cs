/*
 * Answers every price-provider query from the three constructor values. A PackOffersFactory built
 * on it therefore sees initial prices equal to the regular ones and a crossed-out price of 0 for
 * every period.
 */
using Monetization.Payments;
using Monetization.Payments.PriceProvidersInterfaces;

namespace Example
{
	/// <summary>One-month, six-month and unlimited prices in US dollars; no introductory or crossed-out price.</summary>
	public class CommandLinePrices : IAdvancedSubscriptionPricesProvider, ICrossedOutSubscriptionPricesProvider, IOfferCurrencyProvider
	{
		private readonly double _month, _sixMonths, _unlimited;

		public CommandLinePrices(double month, double sixMonths, double unlimited)
		{
			(_month, _sixMonths, _unlimited) = (month, sixMonths, unlimited);
		}

		public double GetShortPeriodPrice() => _month;
		public double GetLongPeriodPrice() => _sixMonths;
		public double GetUnlimitedPeriodPrice() => _unlimited;
		public double GetInitialShortPeriodPrice() => _month;
		public double GetInitialLongPeriodPrice() => _sixMonths;
		/// <summary>
		/// Each length counts in the unit "M" given below: 1 for the short period and 6 for the
		/// long one.
		/// </summary>
		public int GetShortPeriodLength() => 1;
		public int GetLongPeriodLength() => 6;
		public string GetShortPeriodUnit() => "M";
		public string GetLongPeriodUnit() => "M";
		/// <summary>
		/// 0 is also the crossed-out price that SubscriptionOffer uses when none is passed.
		/// </summary>
		public double GetCrossedOutShortPeriodPrice() => 0;
		public double GetCrossedOutLongPeriodPrice() => 0;
		public double GetCrossedOutUnlimitedPeriodPrice() => 0;
		public Currency GetCurrency() => Currency.Usd;
	}
}
