/*
 * Triggers for the super speed pack state machine: offer buttons, URL opened, key entry, success
 * dialog and completion.
 */
namespace Monetization.Packs
{
    public enum SuperSpeedPackStateMachineTrigger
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
