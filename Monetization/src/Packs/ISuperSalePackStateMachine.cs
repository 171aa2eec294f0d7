/*
 * Contract for the super sale pack flow, driven by Fire with SuperSalePackStateMachineTrigger
 * values and observed through CurrentState and events. It has no discount offer event, and
 * SuperSalePackSellingState has no discount states.
 */
namespace Monetization.Packs
{
    using System;

    public interface ISuperSalePackStateMachine
    {
        void Fire(SuperSalePackStateMachineTrigger trigger, params object[] param);
        SuperSalePackSellingState CurrentState { get; }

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
