/*
 * Implements both offer analytics contracts for the charity popup, keeping the IAnalytics and
 * IBusinessFeature given at construction. Every method has an empty body, so calls through either
 * interface have no effect.
 */
namespace Monetization.Services.AnalyticsSenders
{
    using Analytics;
    using Common.Features;
    using Payments;

    public class CharityPopupAnalyticsSender : IOfferAnalyticsSender, IDiscountOfferAnalyticsSender
    {
        private readonly IAnalytics _analytics;
        private readonly IBusinessFeature _charityFeature;

        public CharityPopupAnalyticsSender(IAnalytics analytics, IBusinessFeature charityFeature)
        {
            _analytics = analytics;
            _charityFeature = charityFeature;
        }

        public void SendShowOfferEvent(string packName, string source = null)
        { }

        public void SendPaySelectedEvent(IOffer offer, string paymentSystem, string source = null)
        { }

        public void SendShowDiscountOfferEvent(string packName)
        { }

        public void SendPaySelectedDiscountEvent(IOffer offer, string paymentSystem)
        { }
    }
}
