/*
 * States of the premium pack sale, with separate payment and key entry states reached from the
 * discount offer.
 */
namespace Monetization.Packs.Downloader
{
    public enum PremiumPackSellingState
    {
        Initial,
        Barrier,
        GiftStateRouter,
        Offer,
        OpenPayPalUrl,
        OpenFastSpringUrl,
        EnterKey,
        EnterKeyTyping,
        DiscountOffer,
        OpenPayPalUrlFromDiscount,
        OpenFastSpringUrlFromDiscount,
        EnterKeyFromDiscount,
        EnterKeyTypingFromDiscount,
        EnterKeyAccept,
        EnterKeyInstalled,
        SuccessDialog,
        Completed,
        /// <summary>
        /// Listed after Completed, so its implicit value is 17; inserting members earlier shifts
        /// it.
        /// </summary>
        GiftShow
    }
}
