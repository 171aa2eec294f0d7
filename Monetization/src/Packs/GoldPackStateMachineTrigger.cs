/*
 * Triggers for the gold pack state machine; besides the shared offer and key entry triggers it has
 * EnterKeyGetFreeKey and OpenedReferalUrl for the free key link and the referral URL.
 */
namespace Monetization.Packs
{
    public enum GoldPackStateMachineTrigger
    {
        OfferPayPalButtonClicked,
        OfferFastSpringButtonClicked,
        UrlOpened,
        OfferShow,
        OfferAlreadyHaveKeyClicked,
        CloseClicked,
        EnterKeyTyping,
        EnterKeyGetKey,
        EnterKeyGetFreeKey,
        EnterKeyAccept,
        EnterKeyInstalledShow,
        SuccessDialogOkClicked,
        SuccessDialogShow,
        CompletedEventFired,
        OpenedReferalUrl,
    }
}
