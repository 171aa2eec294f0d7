/*
 * Implements the discount offer analytics contract with empty methods, so sending through it has
 * no effect; its private helper always returns SplitTestGroup.None.
 */
namespace Monetization.Services.AnalyticsSenders
{
    using Analytics;
    using Payments;
    using SplitTesting;

    public class GiraffeTimerAnalyticsSender : IDiscountOfferAnalyticsSender
    {
        private readonly IAnalytics _analytics;

        public GiraffeTimerAnalyticsSender(IAnalytics analytics)
        {
            _analytics = analytics;
        }

        public void SendShowDiscountOfferEvent(string packName)
        { }

        public void SendPaySelectedDiscountEvent(IOffer offer, string paymentSystem)
        { }

        private SplitTestGroup GetAdvancedSubscriptionSplitTestGroup()
        {
            return SplitTestGroup.None;
        }
    }
}
