/*
 * Offer analytics sender whose two methods have empty bodies, so calls through it have no effect.
 * source has no default here, so callers using this type directly must pass it.
 */
namespace Monetization.Services.AnalyticsSenders
{
    using Analytics;
    using Payments;

    public class NewMegaPackAdvertisementOfferAnalyticsSender : IOfferAnalyticsSender
    {
        private readonly IAnalytics _analytics;

        public NewMegaPackAdvertisementOfferAnalyticsSender(IAnalytics analytics)
        {
            _analytics = analytics;
        }

        public void SendShowOfferEvent(string packName, string source)
        {}

        public void SendPaySelectedEvent(IOffer offer, string paymentSystem, string source)
        {}
    }
}
