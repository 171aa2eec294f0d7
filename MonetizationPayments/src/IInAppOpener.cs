/*
 * Contract for opening a payment link in-app for a pack and offer type.
 */
namespace Monetization.Payments
{
    public interface IInAppOpener
    {
        void OpenInApp(string paymentLink, PackType packType, OfferType offerType);
    }
}
