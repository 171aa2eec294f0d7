/*
 * Drives the gold pack purchase dialog flow as a Stateless machine whose state lives in
 * CurrentState, turning Fire calls into transitions and state entries into public events. No entry
 * action raises its event directly; each hands the raise to the injected IExecutor, so with a
 * dispatcher-based executor listeners run after Fire has returned. OfferPayPalButtonClicked,
 * OfferFastSpringButtonClicked, EnterKeyTyping, EnterKeyAccept, EnterKeyInstalledShow and
 * EnterKeyGetFreeKey must carry their offer or key as the first Fire parameter. Reaching Completed
 * raises Completed and then fires CompletedEventFired itself, returning the flow to Initial.
 */
using Common.Tools;
using Monetization.Payments;
using Stateless;
using System;
using System.Collections.Concurrent;
using System.Text;

namespace Monetization.Packs
{
    public class GoldPackStateMachine : IGoldPackStateMachine
    {
        public event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;

        public event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;

        public event EventHandler OfferShow;

        public event EventHandler DiscountOfferShow;

        public event EventHandler<KeyChangedEventArgs> EnterKeyTyping;

        public event EventHandler<KeyChangedEventArgs> EnterKeyAccept;

        public event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;

        public event EventHandler<KeyChangedEventArgs> ReferalUrlOpening;

        public event EventHandler EnterKeyShow;

        public event EventHandler SuccessDialog;

        public event Action Completed;

        /// <summary>
        /// Every fired trigger is recorded here so a rejected transition can report the history.
        /// The stack is drained when Fire fails and cleared when the flow is back in Initial.
        /// </summary>
        private readonly ConcurrentStack<GoldPackStateMachineTrigger> _triggersStack
            = new ConcurrentStack<GoldPackStateMachineTrigger>();

        /// <summary>
        /// Every entry action routes its event through this executor, including the follow-up Fire
        /// in OnCompleted, so the executor decides when and on which thread listeners and that Fire
        /// run.
        /// </summary>
        private readonly IExecutor _executor;
        private readonly StateMachine<GoldPackSellingState, GoldPackStateMachineTrigger> _stateMachine;

        /// <summary>
        /// The initial argument lets the flow start at any state rather than Initial; no entry
        /// action runs for that starting state, because entry actions run only on transitions.
        /// </summary>
        public GoldPackStateMachine(IExecutor executor, GoldPackSellingState initial = GoldPackSellingState.Initial)
        {
            _executor = executor;

            CurrentState = initial;
            _stateMachine = new StateMachine<GoldPackSellingState, GoldPackStateMachineTrigger>(
                () => { return CurrentState; },
                s => { CurrentState = s; });

            // Initial has no entry action; EnterKeyInstalledShow must pass the installed key,
            // which OnEnterKeyInstalledShow reads as the first parameter.
            _stateMachine.Configure(GoldPackSellingState.Initial)
                .Permit(GoldPackStateMachineTrigger.OfferShow, GoldPackSellingState.Offer)
                .Permit(GoldPackStateMachineTrigger.EnterKeyInstalledShow, GoldPackSellingState.EnterKeyInstalled);

            // OnEntry runs for any incoming trigger, so coming back here via EnterKeyGetKey from
            // the key screen raises OfferShow again. Closing the offer does not end the flow but
            // moves to DiscountOffer.
            _stateMachine.Configure(GoldPackSellingState.Offer)
                .Permit(GoldPackStateMachineTrigger.OfferPayPalButtonClicked, GoldPackSellingState.OpenPayPalUrl)
                .Permit(GoldPackStateMachineTrigger.OfferFastSpringButtonClicked,
                    GoldPackSellingState.OpenFastSpringUrl)
                .Permit(GoldPackStateMachineTrigger.OfferAlreadyHaveKeyClicked, GoldPackSellingState.EnterKey)
                .Permit(GoldPackStateMachineTrigger.CloseClicked, GoldPackSellingState.DiscountOffer)
                .OnEntry(OnOfferShow);

            // The discount branch mirrors Offer but targets its own FromDiscount states, and here
            // CloseClicked ends the flow at Completed instead of leading to another offer.
            _stateMachine.Configure(GoldPackSellingState.DiscountOffer)
                .Permit(GoldPackStateMachineTrigger.OfferPayPalButtonClicked,
                    GoldPackSellingState.OpenPayPalUrlFromDiscount)
                .Permit(GoldPackStateMachineTrigger.OfferFastSpringButtonClicked,
                    GoldPackSellingState.OpenFastSpringUrlFromDiscount)
                .Permit(GoldPackStateMachineTrigger.OfferAlreadyHaveKeyClicked,
                    GoldPackSellingState.EnterKeyFromDiscount)
                .Permit(GoldPackStateMachineTrigger.CloseClicked, GoldPackSellingState.Completed)
                .OnEntry(OnDiscountOfferShow);

            // OnEntryFrom binds the handler to OfferPayPalButtonClicked, the only trigger into
            // this state, so that Fire call must pass the IOffer first. UrlOpened then moves on to
            // the key entry screen.
            _stateMachine.Configure(GoldPackSellingState.OpenPayPalUrl)
                .Permit(GoldPackStateMachineTrigger.UrlOpened, GoldPackSellingState.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(GoldPackStateMachineTrigger.OfferPayPalButtonClicked),
                    OnUrlPayPalOpening);

            // Same PayPal handler as OpenPayPalUrl, but UrlOpened leads to EnterKeyFromDiscount,
            // so a later close completes the flow instead of showing the discount offer again.
            _stateMachine.Configure(GoldPackSellingState.OpenPayPalUrlFromDiscount)
                .Permit(GoldPackStateMachineTrigger.UrlOpened, GoldPackSellingState.EnterKeyFromDiscount)
                .OnEntryFrom(WrapTriggerWithParameters(GoldPackStateMachineTrigger.OfferPayPalButtonClicked),
                    OnUrlPayPalOpening);

            _stateMachine.Configure(GoldPackSellingState.OpenFastSpringUrl)
                .Permit(GoldPackStateMachineTrigger.UrlOpened, GoldPackSellingState.EnterKey)
                .OnEntryFrom(WrapTriggerWithParameters(GoldPackStateMachineTrigger.OfferFastSpringButtonClicked),
                    OnUrlFastspringOpening);

            _stateMachine.Configure(GoldPackSellingState.OpenFastSpringUrlFromDiscount)
                .Permit(GoldPackStateMachineTrigger.UrlOpened, GoldPackSellingState.EnterKeyFromDiscount)
                .OnEntryFrom(WrapTriggerWithParameters(GoldPackStateMachineTrigger.OfferFastSpringButtonClicked),
                    OnUrlFastspringOpening);

            // Key entry reached from the regular offer: closing falls back to DiscountOffer, and
            // EnterKeyGetKey returns to Offer, whose entry raises OfferShow again.
            _stateMachine.Configure(GoldPackSellingState.EnterKey)
                .Permit(GoldPackStateMachineTrigger.CloseClicked, GoldPackSellingState.DiscountOffer)
                .Permit(GoldPackStateMachineTrigger.EnterKeyTyping, GoldPackSellingState.EnterKeyTyping)
                .Permit(GoldPackStateMachineTrigger.EnterKeyGetKey, GoldPackSellingState.Offer)
                .OnEntry(OnEnterKeyShow);

            _stateMachine.Configure(GoldPackSellingState.EnterKeyFromDiscount)
                .Permit(GoldPackStateMachineTrigger.CloseClicked, GoldPackSellingState.Completed)
                .Permit(GoldPackStateMachineTrigger.EnterKeyTyping, GoldPackSellingState.EnterKeyTypingFromDiscount)
                .Permit(GoldPackStateMachineTrigger.EnterKeyGetKey, GoldPackSellingState.DiscountOffer)
                .OnEntry(OnEnterKeyShow);

            // PermitReentry makes each EnterKeyTyping fire exit and re-enter this state, so the
            // handler raises EnterKeyTyping with the latest key on every change; for example,
            // firing with "A" and then "AB" raises two events. The handler is tied to the
            // EnterKeyTyping trigger, so coming back here via OpenedReferalUrl raises no typing
            // event.
            _stateMachine.Configure(GoldPackSellingState.EnterKeyTyping)
                .PermitReentry(GoldPackStateMachineTrigger.EnterKeyTyping)
                .Permit(GoldPackStateMachineTrigger.CloseClicked, GoldPackSellingState.DiscountOffer)
                .Permit(GoldPackStateMachineTrigger.EnterKeyAccept, GoldPackSellingState.EnterKeyAccept)
                .Permit(GoldPackStateMachineTrigger.EnterKeyGetKey, GoldPackSellingState.Offer)
                .Permit(GoldPackStateMachineTrigger.EnterKeyGetFreeKey, GoldPackSellingState.OpenReferalUrl)
                .OnEntryFrom(WrapTriggerWithParameters(GoldPackStateMachineTrigger.EnterKeyTyping), OnEnterKeyTyping);

            // Both typing states accept into the same EnterKeyAccept state, so after acceptance
            // the flow no longer records whether it came through the discount branch.
            _stateMachine.Configure(GoldPackSellingState.EnterKeyTypingFromDiscount)
                .PermitReentry(GoldPackStateMachineTrigger.EnterKeyTyping)
                .Permit(GoldPackStateMachineTrigger.CloseClicked, GoldPackSellingState.Completed)
                .Permit(GoldPackStateMachineTrigger.EnterKeyAccept, GoldPackSellingState.EnterKeyAccept)
                .Permit(GoldPackStateMachineTrigger.EnterKeyGetKey, GoldPackSellingState.DiscountOffer)
                .Permit(GoldPackStateMachineTrigger.EnterKeyGetFreeKey, GoldPackSellingState.OpenReferalUrlFromDiscount)
                .OnEntryFrom(WrapTriggerWithParameters(GoldPackStateMachineTrigger.EnterKeyTyping), OnEnterKeyTyping);

            // EnterKeyGetFreeKey must carry the currently typed key as its first parameter;
            // OpenedReferalUrl then returns to typing without raising a new typing event.
            _stateMachine.Configure(GoldPackSellingState.OpenReferalUrl)
                .Permit(GoldPackStateMachineTrigger.OpenedReferalUrl, GoldPackSellingState.EnterKeyTyping)
                .OnEntryFrom(WrapTriggerWithParameters(GoldPackStateMachineTrigger.EnterKeyGetFreeKey),
                    OnReferalUrlOpening);

            _stateMachine.Configure(GoldPackSellingState.OpenReferalUrlFromDiscount)
                .Permit(GoldPackStateMachineTrigger.OpenedReferalUrl, GoldPackSellingState.EnterKeyTypingFromDiscount)
                .OnEntryFrom(WrapTriggerWithParameters(GoldPackStateMachineTrigger.EnterKeyGetFreeKey),
                    OnReferalUrlOpening);

            // No transition leads back to typing from here; the caller must fire SuccessDialogShow
            // or CloseClicked, and both lead on to Completed.
            _stateMachine.Configure(GoldPackSellingState.EnterKeyAccept)
                .Permit(GoldPackStateMachineTrigger.CloseClicked, GoldPackSellingState.Completed)
                .Permit(GoldPackStateMachineTrigger.SuccessDialogShow, GoldPackSellingState.SuccessDialog)
                .OnEntryFrom(WrapTriggerWithParameters(GoldPackStateMachineTrigger.EnterKeyAccept), OnEnterKeyAccept);

            // The only state that closes straight back to Initial, skipping Completed, so the
            // Completed event is not raised on this path.
            _stateMachine.Configure(GoldPackSellingState.EnterKeyInstalled)
                .Permit(GoldPackStateMachineTrigger.CloseClicked, GoldPackSellingState.Initial)
                .OnEntryFrom(WrapTriggerWithParameters(GoldPackStateMachineTrigger.EnterKeyInstalledShow),
                    OnEnterKeyInstalledShow);

            _stateMachine.Configure(GoldPackSellingState.SuccessDialog)
                .Permit(GoldPackStateMachineTrigger.CloseClicked, GoldPackSellingState.Completed)
                .Permit(GoldPackStateMachineTrigger.SuccessDialogOkClicked, GoldPackSellingState.Completed)
                .OnEntry(OnSuccessDialog);

            // Leaving Completed needs CompletedEventFired, which OnCompleted fires itself after
            // raising Completed.
            _stateMachine.Configure(GoldPackSellingState.Completed)
                .Permit(GoldPackStateMachineTrigger.CompletedEventFired, GoldPackSellingState.Initial)
                .OnEntry(OnCompleted);
        }

        /// <summary>
        /// The Completed event and the follow-up Fire both run inside the executor action, so
        /// listeners see the Completed state before the machine returns to Initial and the trigger
        /// history is cleared.
        /// </summary>
        private void OnCompleted()
        {
            _executor.Execute(() =>
            {
                if (Completed != null)
                {
                    Completed.Invoke();
                }

                Fire(GoldPackStateMachineTrigger.CompletedEventFired);
            });
        }

        private void OnSuccessDialog()
        {
            _executor.Execute(() =>
            {
                if (SuccessDialog != null)
                {
                    SuccessDialog.Invoke(this, EventArgs.Empty);
                }
            });
        }

        /// <summary>
        /// Read and written by the Stateless accessors given in the constructor; outside code
        /// changes it only through Fire.
        /// </summary>
        public GoldPackSellingState CurrentState { get; private set; }

        /// <summary>
        /// Passes parameters as one object[] argument, so entry handlers receive the whole array
        /// and read their offer or key at index 0. An empty parameters array with a trigger whose
        /// handler reads index 0 throws IndexOutOfRangeException, which the catch below does not
        /// wrap.
        /// </summary>
        public void Fire(GoldPackStateMachineTrigger trigger, params object[] parameters)
        {
            try
            {
                // Pushed before firing so that a rejected trigger appears at the top of the
                // reported history.
                _triggersStack.Push(trigger);
                _stateMachine.Fire<object>(WrapTriggerWithParameters(trigger), parameters);
                // Only a return to Initial clears the history, for example after
                // CompletedEventFired or after closing EnterKeyInstalled; otherwise triggers build
                // up across the whole flow.
                if (CurrentState == GoldPackSellingState.Initial)
                {
                    _triggersStack.Clear();
                }
            }
            catch (InvalidOperationException ex)
            {
                // Stateless reports an unpermitted trigger as InvalidOperationException. The
                // rethrown exception lists every recorded trigger, newest first, and keeps the
                // original as its inner exception; popping them here also empties the history.
                var sb = new StringBuilder();

                sb.AppendLine(ex.Message);
                sb.AppendLine("Triggers stack:");
                GoldPackStateMachineTrigger item;
                while (_triggersStack.TryPop(out item))
                {
                    sb.AppendLine(item.ToString());
                }

                throw new InvalidOperationException(sb.ToString(), ex);
            }
        }

        /// <summary>
        /// Builds a new wrapper that carries a single object argument for the trigger on each call.
        /// Fire and every OnEntryFrom use this same helper, so both sides agree on one object
        /// argument.
        /// </summary>
        private StateMachine<GoldPackSellingState, GoldPackStateMachineTrigger>.TriggerWithParameters<object>
            WrapTriggerWithParameters(GoldPackStateMachineTrigger trigger)
        {
            return new StateMachine<GoldPackSellingState, GoldPackStateMachineTrigger>.
                TriggerWithParameters<object>(trigger);
        }

        /// <summary>
        /// The offer is cast out of the parameter array at entry time, before dispatch, so a wrong
        /// first parameter throws from Fire rather than from the executor.
        /// </summary>
        private void OnUrlFastspringOpening(object param)
        {
            var offer = (IOffer) ((object[]) param)[0];

            _executor.Execute(() =>
            {
                if (UrlFastspringOpening != null)
                {
                    UrlFastspringOpening(this, new OfferAcceptedEventArgs(offer));
                }
            });
        }

        private void OnUrlPayPalOpening(object param)
        {
            var offer = (IOffer) ((object[]) param)[0];
            _executor.Execute(() =>
            {
                if (UrlPayPalOpening != null)
                {
                    UrlPayPalOpening(this, new OfferAcceptedEventArgs(offer));
                }
            });
        }

        private void OnOfferShow()
        {
            _executor.Execute(() =>
            {
                if (OfferShow != null)
                {
                    OfferShow(this, EventArgs.Empty);
                }
            });
        }

        private void OnDiscountOfferShow()
        {
            _executor.Execute(() =>
            {
                if (DiscountOfferShow != null)
                {
                    DiscountOfferShow(this, EventArgs.Empty);
                }
            });
        }

        private void OnEnterKeyShow()
        {
            _executor.Execute(() =>
            {
                if (EnterKeyShow != null)
                {
                    EnterKeyShow(this, EventArgs.Empty);
                }
            });
        }

        /// <summary>
        /// Reads the key synchronously and captures it in the closure, so each reentry raises its
        /// own event with the key from that Fire call.
        /// </summary>
        private void OnEnterKeyTyping(object param)
        {
            string key = (string) ((object[]) param)[0];
            _executor.Execute(() =>
            {
                if (EnterKeyTyping != null)
                {
                    EnterKeyTyping(this, new KeyChangedEventArgs(key));
                }
            });
        }

        private void OnEnterKeyAccept(object param)
        {
            string key = (string) ((object[]) param)[0];
            _executor.Execute(() =>
            {
                if (EnterKeyAccept != null)
                {
                    EnterKeyAccept(this, new KeyChangedEventArgs(key));
                }
            });
        }

        private void OnEnterKeyInstalledShow(object param)
        {
            string key = (string) ((object[]) param)[0];
            _executor.Execute(() =>
            {
                if (EnterKeyInstalled != null)
                {
                    EnterKeyInstalled(this, new KeyChangedEventArgs(key));
                }
            });
        }

        private void OnReferalUrlOpening(object param)
        {
            string key = (string) ((object[]) param)[0];
            _executor.Execute(() =>
            {
                if (ReferalUrlOpening != null)
                {
                    ReferalUrlOpening(this, new KeyChangedEventArgs(key));
                }
            });
        }
    }
}
