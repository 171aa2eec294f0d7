/*
 * Triggers fed to the exit offer state machine: button clicks, key entry steps, dialog shows and
 * the completion signal. Values are implicit, so their order sets their numbers.
 */
namespace Monetization.Packs.Downloader
{
    public enum ExitOfferStateMachineTrigger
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
    }
}
