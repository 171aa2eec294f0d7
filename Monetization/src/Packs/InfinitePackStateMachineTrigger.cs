/*
 * Triggers for the infinite pack state machine; key edits are signalled by EnterKeyKeyChanged
 * rather than the EnterKeyTyping used by every other trigger enum here.
 */
namespace Monetization.Packs
{
    public enum InfinitePackStateMachineTrigger
    {
        OfferPayPalButtonClicked,
        OfferFastSpringButtonClicked,
        UrlOpened,
        OfferShow,
        BarrierShow,
        OfferAlreadyHaveKeyClicked,
        CloseClicked,
        EnterKeyKeyChanged,
        EnterKeyGetKey,
        EnterKeyAccept,
        EnterKeyInstalledShow,
        SuccessDialogOkClicked,
        SuccessDialogShow,
        CompletedEventFired,
    }
}
