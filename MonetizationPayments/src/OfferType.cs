/*
 * Offer durations; the trailing names are aliases sharing earlier members' values, e.g. Extended
 * equals Unlimited.
 */
namespace Monetization.Payments
{
    public enum OfferType
    {
        OneYear,
        Unlimited,
        SubscriptionWeek,
        SubscriptionMonth,
        SubscriptionSixMonths,

        SubscriptionShortPeriod = SubscriptionMonth,
        SubscriptionLongPeriod = SubscriptionSixMonths,
        Extended = Unlimited,
        common = OneYear
    }
}
