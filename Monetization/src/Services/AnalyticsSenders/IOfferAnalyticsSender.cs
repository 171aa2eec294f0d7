/*
 * Reports offer shows and payment choices; source is optional and defaults to null.
 */
namespace Monetization.Services.AnalyticsSenders
{
    using Payments;

    public interface IOfferAnalyticsSender
    {
        void SendShowOfferEvent(string packName, string source = null);
        void SendPaySelectedEvent(IOffer offer, string paymentSystem, string source = null);
    }
}
