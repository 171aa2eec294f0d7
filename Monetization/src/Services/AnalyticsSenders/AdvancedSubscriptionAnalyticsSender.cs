/*
 * Sends advanced subscription analytics by wrapping each offer and discount offer action in an
 * event type from GTAdvancedSubscription and passing it to IAnalytics.HandleEvent, one event per
 * call.
 */
namespace Monetization.Services.AnalyticsSenders
{
    using Analytics;
    using static Analytics.Events.FVC.GTAdvancedSubscription;
    using Payments;

    public class AdvancedSubscriptionAnalyticsSender : IOfferAnalyticsSender, IDiscountOfferAnalyticsSender
    {
        private readonly IAnalytics _analytics;

        public AdvancedSubscriptionAnalyticsSender(IAnalytics analytics)
        {
            _analytics = analytics;
        }

        public void SendShowOfferEvent(string packName, string source = null)
        {
            _analytics.HandleEvent(new ShowOfferEvent(packName));
        }

        public void SendShowDiscountOfferEvent(string packName)
        {
            _analytics.HandleEvent(new ShowDiscountOfferEvent(packName));
        }

        public void SendPaySelectedEvent(IOffer offer, string paymentSystem, string source = null)
        {
            // The pack is reported through ToString and the offer type through ToAnalyticsString;
            // a null offer throws NullReferenceException before any event is sent.
            _analytics.HandleEvent(new PaySelectedEvent(offer.Pack.ToString(), paymentSystem, offer.Type.ToAnalyticsString()));
        }

        public void SendPaySelectedDiscountEvent(IOffer offer, string paymentSystem)
        {
            // Unlike the non-discount pay event, this one reports no offer type.
            _analytics.HandleEvent(new PaySelectedDiscountEvent(offer.Pack.ToString(), paymentSystem));
        }
    }
}
