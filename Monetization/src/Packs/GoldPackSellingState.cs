/*
 * States of the gold pack sale, including a referral URL step from both the main and discount
 * offers. Values are implicit, so OpenReferalUrlFromDiscount, listed last, is 16.
 */
namespace Monetization.Packs
{
    public enum GoldPackSellingState
    {
        Initial,
        Offer,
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
        OpenReferalUrlFromDiscount,
    }
}
