/*
 * Drives the exit offer sale: callers Fire triggers, which move CurrentState among
 * ExitOfferSellingState values, and listeners react through one event per screen or payment URL.
 */
namespace Monetization.Packs.Downloader
{
    using System;

    public interface IExitOfferSaleStateMachine
    {
        /// <summary>
        /// param carries untyped extra values, so what each trigger expects is not fixed by this
        /// signature.
        /// </summary>
        void Fire(ExitOfferStateMachineTrigger trigger, params object[] param);
        ExitOfferSellingState CurrentState { get; }
        event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;
        event EventHandler OfferShow;
        event EventHandler EnterKeyShow;
        event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        event EventHandler SuccessDialog;
        event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
        event Action Completed;
        /// <summary>
        /// Among the state machine contracts here, only this one exposes OfferDeclined.
        /// </summary>
        event Action OfferDeclined;
    }
}
