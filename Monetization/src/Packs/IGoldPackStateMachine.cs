/*
 * Contract for the gold pack sale: Fire moves the machine with a trigger and optional arguments,
 * CurrentState reports where it is, and events tell listeners which screen or payment URL to open.
 * ReferalUrlOpening carries KeyChangedEventArgs like the key entry events.
 */
namespace Monetization.Packs
{
    using System;

    public interface IGoldPackStateMachine
    {
        void Fire(GoldPackStateMachineTrigger trigger, params object[] param);
        GoldPackSellingState CurrentState { get; }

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
