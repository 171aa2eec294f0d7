/*
 * Tests GoldPackStateMachine with the test class as its executor. Actions passed to Execute are
 * queued and run only by RunQueued, so a test can check the state right after Fire separately from
 * the events those actions raise. CreateMachine logs each machine event as a string, and the tests
 * compare that log in order. The tests walk a full sale, a free-key detour, and a trigger the
 * current state refuses.
 */
using System;
using System.Collections.Generic;
using Common.Tools;
using Monetization.Packs;
using Monetization.Payments;
using Xunit;
using T = Monetization.Packs.GoldPackStateMachineTrigger;

namespace Dravoto.Tests.Monetization
{
	/// <summary>Runs the queued actions only when asked, as AsyncExecutor runs them after Fire returns.</summary>
	public class GoldPackStateMachineTests : IExecutor
	{
		/// <summary>
		/// The queue is first in, first out, so the event log keeps the order in which Fire handed
		/// the actions over.
		/// </summary>
		private readonly Queue<Action> _queued = new Queue<Action>();
		private readonly List<string> _events = new List<string>();

		void IExecutor.Execute(Action action) => _queued.Enqueue(action);
		/// <summary>
		/// The parameter is captured in a closure, so the queued call gets the value given at the
		/// time of the call.
		/// </summary>
		void IExecutor.Execute(Action<object> action, object parameter) => _queued.Enqueue(() => action(parameter));

		private void RunQueued()
		{
			// Count is checked on every pass, so anything queued by a running action also runs
			// before this returns.
			while (_queued.Count > 0)
				_queued.Dequeue()();
		}

		private GoldPackStateMachine CreateMachine()
		{
			var machine = new GoldPackStateMachine(this);
			machine.OfferShow += (s, e) => _events.Add("OfferShow");
			machine.DiscountOfferShow += (s, e) => _events.Add("DiscountOfferShow");
			machine.UrlFastspringOpening += (s, e) => _events.Add("UrlFastspringOpening " + e.Offer.Price);
			machine.EnterKeyShow += (s, e) => _events.Add("EnterKeyShow");
			machine.EnterKeyTyping += (s, e) => _events.Add("EnterKeyTyping " + e.Key);
			machine.EnterKeyAccept += (s, e) => _events.Add("EnterKeyAccept " + e.Key);
			machine.SuccessDialog += (s, e) => _events.Add("SuccessDialog");
			machine.Completed += () => _events.Add("Completed");
			return machine;
		}

		[Fact]
		public void SaleGoesFromOfferThroughDiscountAndKeyEntryToCompletedAndBackToInitial()
		{
			var machine = CreateMachine();
			var offer = new Offer(30, Products.GoldPackUnlimited, PackType.Gold, OfferType.Unlimited, Currency.Usd, null);

			// Fire only queues the OfferShow event, so the log stays empty until RunQueued runs
			// it.
			machine.Fire(T.OfferShow);
			Assert.Empty(_events);
			RunQueued();
			Assert.Equal(new[] { "OfferShow" }, _events);

			// Each step holds a trigger, its parameter and the state expected right after Fire.
			// Closing from EnterKey leads to DiscountOffer, and key entry started from there stays
			// in the FromDiscount states.
			var steps = new (T Trigger, object Parameter, GoldPackSellingState State)[]
			{
				(T.OfferFastSpringButtonClicked, offer, GoldPackSellingState.OpenFastSpringUrl),
				(T.UrlOpened, null, GoldPackSellingState.EnterKey),
				(T.CloseClicked, null, GoldPackSellingState.DiscountOffer),
				(T.OfferAlreadyHaveKeyClicked, null, GoldPackSellingState.EnterKeyFromDiscount),
				(T.EnterKeyTyping, "AB", GoldPackSellingState.EnterKeyTypingFromDiscount),
				(T.EnterKeyTyping, "ABC", GoldPackSellingState.EnterKeyTypingFromDiscount),
				(T.EnterKeyAccept, "ABC", GoldPackSellingState.EnterKeyAccept),
				(T.SuccessDialogShow, null, GoldPackSellingState.SuccessDialog),
				(T.SuccessDialogOkClicked, null, GoldPackSellingState.Completed),
			};
			foreach (var step in steps)
			{
				machine.Fire(step.Trigger, step.Parameter);
				Assert.Equal(step.State, machine.CurrentState);
			}
			// Completed is reached without running the queue; the machine is expected back in
			// Initial only once the queued actions have run.
			RunQueued();

			Assert.Equal(GoldPackSellingState.Initial, machine.CurrentState);
			Assert.Equal(new[]
			{
				"OfferShow", "UrlFastspringOpening 30", "EnterKeyShow", "DiscountOfferShow", "EnterKeyShow",
				"EnterKeyTyping AB", "EnterKeyTyping ABC", "EnterKeyAccept ABC", "SuccessDialog", "Completed"
			}, _events);
		}

		[Fact]
		public void FreeKeyFromTheDiscountKeyEntryReturnsThereAndClosingCompletes()
		{
			var machine = CreateMachine();
			// Every trigger gets "AB", including those that use no parameter. After GetFreeKey and
			// OpenedReferalUrl the machine is expected to be back in EnterKeyTypingFromDiscount.
			foreach (var trigger in new[] { T.OfferShow, T.CloseClicked, T.OfferAlreadyHaveKeyClicked, T.EnterKeyTyping, T.EnterKeyGetFreeKey, T.OpenedReferalUrl })
			{
				machine.Fire(trigger, "AB");
			}
			Assert.Equal(GoldPackSellingState.EnterKeyTypingFromDiscount, machine.CurrentState);

			machine.Fire(T.CloseClicked);
			RunQueued();

			// Only the last logged event is pinned, so the events raised during the detour are
			// left unchecked.
			Assert.Equal("Completed", _events[_events.Count - 1]);
			Assert.Equal(GoldPackSellingState.Initial, machine.CurrentState);
		}

		[Fact]
		public void RejectedTriggerReportsTheTriggerHistory()
		{
			var machine = CreateMachine();
			machine.Fire(T.OfferShow);
			machine.Fire(T.CloseClicked);

			// SuccessDialogOkClicked is refused in DiscountOffer and the state stays unchanged.
			// The message lists the triggers newest first, starting with the refused one.
			var error = Assert.Throws<InvalidOperationException>(() => machine.Fire(T.SuccessDialogOkClicked));

			Assert.Equal(GoldPackSellingState.DiscountOffer, machine.CurrentState);
			Assert.Contains("Triggers stack:" + Environment.NewLine + "SuccessDialogOkClicked" + Environment.NewLine
				+ "CloseClicked" + Environment.NewLine + "OfferShow", error.Message);
		}
	}
}
