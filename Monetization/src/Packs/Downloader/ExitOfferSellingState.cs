/*
 * States of the exit offer sale, running from Initial through the offer, payment links and key
 * entry to Completed.
 */
namespace Monetization.Packs.Downloader
{
    public enum ExitOfferSellingState
    {
        Initial,
        Offer,
        OpenPayPalUrl,
        OpenFastSpringUrl,
        EnterKey,
        EnterKeyTyping,
        EnterKeyAccept,
        EnterKeyInstalled,
        SuccessDialog,
        Completed,
    }
}
