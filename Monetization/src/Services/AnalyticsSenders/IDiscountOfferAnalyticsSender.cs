/*
 * Reports that a pack's discount offer was shown, and which payment system was chosen for it.
 */
namespace Monetization.Services.AnalyticsSenders
{
    using Payments;

    public interface IDiscountOfferAnalyticsSender
    {
        void SendShowDiscountOfferEvent(string packName);
        void SendPaySelectedDiscountEvent(IOffer offer, string paymentSystem);
    }
}
