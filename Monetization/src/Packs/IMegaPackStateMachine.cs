/*
 * Contract for the mega pack sale: Fire takes a MegaPackStateMachineTrigger, CurrentState reports
 * a MegaPackSellingState, and events announce each screen or payment URL. It has no discount offer
 * event, matching the absence of discount states in MegaPackSellingState.
 */
namespace Monetization.Packs
{
    using System;

    public interface IMegaPackStateMachine
    {
        void Fire(MegaPackStateMachineTrigger trigger, params object[] param);
        MegaPackSellingState CurrentState { get; }

        event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;
        event EventHandler OfferShow;
        event EventHandler EnterKeyShow;
        event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        event EventHandler SuccessDialog;
        event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
        event Action Completed;
    }
}
