/*
 * Contract for the Mp3 pack sale, moved by Fire and read through CurrentState, whose type comes
 * from the Wizards namespace rather than this one. Its events cover the offer, discount offer, key
 * entry, success dialog and a referral URL opening.
 */
namespace Monetization.Packs
{
    using System;

    public interface IMp3PackStateMachine
    {
        void Fire(Mp3PackStateMachineTrigger trigger, params object[] param);
        Wizards.Mp3PackSellingState CurrentState { get; }

        event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;
        event EventHandler OfferShow;
        event EventHandler DiscountOfferShow;
        event EventHandler EnterKeyShow;
        event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        event EventHandler SuccessDialog;
        event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
        event EventHandler<KeyChangedEventArgs> ReferalUrlOpening;
        event Action Completed;
    }
}
