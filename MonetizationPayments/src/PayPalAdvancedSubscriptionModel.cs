/*
 * Subscription terms sent to the PayPal link service: first price, period length and unit, later
 * price.
 */
namespace Monetization.Payments
{
    public class PayPalAdvancedSubscriptionModel
    {
        public double FirstPaymentPrice { get; set; }
        public int FirstPeriodLength { get; set; }
        public string FirstPeriodTimeUnit { get; set; }
        public double AfterPaymentPrice { get; set; }
    }
}
