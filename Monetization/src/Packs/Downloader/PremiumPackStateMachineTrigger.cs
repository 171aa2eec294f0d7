/*
 * Triggers for the premium pack state machine, covering the barrier, offer, key entry, success
 * dialog and the three gift steps listed at the end.
 */
namespace Monetization.Packs.Downloader
{
    public enum PremiumPackStateMachineTrigger
    {
        OfferPayPalButtonClicked,
        OfferFastSpringButtonClicked,
        UrlOpened,
        BarrierShow,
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
        GiftSkip,
        GiftShow,
        GiftWasShown,
    }
}
