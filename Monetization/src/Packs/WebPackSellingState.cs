namespace Monetization.Packs
{
    /// <summary>
    /// Same as GoldPackSellingState without its OpenReferalUrl states, so states from EnterKey
    /// onward are one lower (4 against 5).
    /// </summary>
    public enum WebPackSellingState
    {
        Initial,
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
        Completed
    }
}
