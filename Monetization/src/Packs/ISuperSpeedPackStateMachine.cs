/*
 * Contract for the super speed pack sale: Fire applies a SuperSpeedPackStateMachineTrigger,
 * CurrentState reports a state from the Wizards namespace, and events tell listeners to show the
 * offer, discount offer, key entry or success dialog, or to open a payment URL.
 */
namespace Monetization.Packs
{
    using System;

    public interface ISuperSpeedPackStateMachine
    {
        void Fire(SuperSpeedPackStateMachineTrigger trigger, params object[] param);
        Wizards.SuperSpeedPackSellingState CurrentState { get; }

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
