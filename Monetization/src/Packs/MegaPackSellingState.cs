/*
 * States of the mega pack sale; EnterKey comes before the payment URL states, so its value is 2.
 */
namespace Monetization.Packs
{
    public enum MegaPackSellingState
    {
        Initial,
        Offer,
        EnterKey,
        OpenPayPalUrl,
        OpenFastSpringUrl,
        EnterKeyTyping,
        SuccessDialog,
        EnterKeyAccept,
        EnterKeyInstalled,
        Completed,
    }
}
