/*
 * Maps each handled OfferType to its lower-case analytics label.
 */
using System;

namespace Monetization.Payments
{
    public static class OfferTypeExtensions
    {
        /// <summary>
        /// The offer type as analytics labels write it, e.g. "one_year" or "subscription_month".
        /// </summary>
        public static string ToAnalyticsString(this OfferType offerType)
        {
            switch (offerType)
            {
                case OfferType.OneYear:
                    return "one_year";
                case OfferType.Unlimited:
                    return "unlimited";
                case OfferType.SubscriptionWeek:
                    return "subscription_week";
                case OfferType.SubscriptionMonth:
                    return "subscription_month";
                case OfferType.SubscriptionSixMonths:
                    return "subscription_six_months";
                default:
                    // Any OfferType value without a case above throws ArgumentOutOfRangeException,
                    // so an OfferType member added later needs its own case here before it can be
                    // labelled.
                    throw new ArgumentOutOfRangeException(nameof(offerType));
            }
        }
    }
}
