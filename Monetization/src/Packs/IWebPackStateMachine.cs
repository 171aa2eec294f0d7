/*
 * Contract for the web pack sale, moved by Fire with WebPackStateMachineTrigger values and read
 * through CurrentState. Events tell listeners to open a payment URL or show the offer, discount
 * offer, key entry or success dialog; Completed is an Action with no arguments.
 */
namespace Monetization.Packs
{
    using System;

    public interface IWebPackStateMachine
    {
        void Fire(WebPackStateMachineTrigger trigger, params object[] param);
        WebPackSellingState CurrentState { get; }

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
