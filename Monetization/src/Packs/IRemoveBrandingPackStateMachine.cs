/*
 * Contract for the remove branding pack sale, moved by Fire with
 * RemoveBrandingPackStateMachineTrigger values and read via CurrentState. Events announce the
 * offer, discount offer, key entry, success dialog and completion, and the two Url events carry
 * OfferAcceptedEventArgs.
 */
namespace Monetization.Packs
{
    using System;

    public interface IRemoveBrandingPackStateMachine
    {
        void Fire(RemoveBrandingPackStateMachineTrigger trigger, params object[] param);
        RemoveBrandingPackSellingState CurrentState { get; }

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
