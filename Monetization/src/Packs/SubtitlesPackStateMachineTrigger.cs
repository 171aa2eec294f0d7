/*
 * Triggers for the subtitles pack state machine; it ends with OpenedReferalUrl and has no
 * EnterKeyGetFreeKey.
 */
namespace Monetization.Packs
{
    public enum SubtitlesPackStateMachineTrigger
    {
        OfferPayPalButtonClicked,
        OfferFastSpringButtonClicked,
        UrlOpened,
        OfferShow,
        OfferAlreadyHaveKeyClicked,
        CloseClicked,
        EnterKeyTyping,
        EnterKeyGetKey,
        EnterKeyAccept,
        EnterKeyInstalledShow,
        SuccessDialogOkClicked,
        SuccessDialogShow,
        CompletedEventFired,
        OpenedReferalUrl,
    }
}
