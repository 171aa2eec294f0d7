/*
 * Contract for the subtitles pack sale: Fire applies a SubtitlesPackStateMachineTrigger,
 * CurrentState gives a state type from the Wizards namespace, and events announce offer, discount
 * offer, key entry and success screens. Its trigger enum has OpenedReferalUrl, but this contract
 * has no referral event.
 */
namespace Monetization.Packs
{
    using System;

    public interface ISubtitlesPackStateMachine
    {
        void Fire(SubtitlesPackStateMachineTrigger trigger, params object[] param);
        Wizards.SubtitlesPackSellingState CurrentState { get; }

        event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;
        event EventHandler OfferShow;
        event EventHandler DiscountOfferShow;
        event EventHandler EnterKeyShow;
        event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        event EventHandler SuccessDialog;
        event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
        event Action Completed;
    }
}
