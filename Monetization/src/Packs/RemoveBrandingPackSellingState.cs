/*
 * States of the remove branding pack sale; the UrlOpened state at value 2 puts OpenPayPalUrl
 * through Completed one above their GoldPackSellingState values.
 */
namespace Monetization.Packs
{
    public enum RemoveBrandingPackSellingState
    {
        Initial,
        Offer,
        UrlOpened,
        OpenPayPalUrl,
        OpenFastSpringUrl,
        OpenReferalUrl,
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
    }
}
