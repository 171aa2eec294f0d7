/*
 * Contract for the infinite pack sale, driven by Fire with InfinitePackStateMachineTrigger values
 * and observed through events for the barrier, offer, key entry and success screens. Unlike the
 * other state machine contracts here, it exposes no CurrentState.
 */
namespace Monetization.Packs
{
    using System;

    public interface IInfinitePackStateMachine
    {
        void Fire(InfinitePackStateMachineTrigger trigger, params object[] param);

        event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;
        event EventHandler OfferShow;
        event EventHandler EnterKeyShow;
        event EventHandler BarrierShow;
        event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        event EventHandler SuccessDialog;
        event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
        event Action Completed;
    }
}
