/*
 * Triggers for the remove branding pack state machine, with EnterKeyGetFreeKey but, unlike the
 * gold and Mp3 enums, no OpenedReferalUrl.
 */
namespace Monetization.Packs
{
    public enum RemoveBrandingPackStateMachineTrigger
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
        CompletedEventFired
    }
}
