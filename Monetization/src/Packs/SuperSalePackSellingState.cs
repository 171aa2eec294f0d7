/*
 * States of the super sale pack sale, with a referral URL state but no discount offer states.
 */
namespace Monetization.Packs
{
    public enum SuperSalePackSellingState
    {
        Initial,
        Offer,
        OpenPayPalUrl,
        OpenFastSpringUrl,
        OpenReferalUrl,
        EnterKey,
        EnterKeyTyping,
        EnterKeyAccept,
        EnterKeyInstalled,
        SuccessDialog,
        Completed,
    }
}
