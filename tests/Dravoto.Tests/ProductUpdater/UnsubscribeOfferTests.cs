/*
 * Tests the unsubscribe offer, its periodic subscription loader and its view model. The test class
 * supplies every dependency itself: HTTP answers with _subscriptions, the dispatcher counts shows,
 * the scheduler hands over its action, the sleeper records the wait without waiting, and payments
 * are stored in _paid. Display count, last display time and key activation time are kept under a
 * test registry key. The constructor clears that key and builds an hourly loader; Dispose stops
 * the loader and deletes the key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Analytics;
using Common.Tools;
using Common.Tools.Web;
using Microsoft.Win32;
using Monetization.Payments;
using ProductUpdater.Model;
using ProductUpdater.Services;
using ProductUpdater.Tools;
using ProductUpdater.ViewModels;
using Xunit;

namespace Dravoto.Tests.ProductUpdater
{
	public class UnsubscribeOfferTests : IAnalytics, IThreadDispatcher, IHttpClient, IOfferCurrencyProvider, IPaymentSystem, ISchedulerFactory, IScheduler, ISleeper,
		IDisposable
	{
		private const string KeyPath = @"Software\DravotoUnsubscribeOfferTest";
		/// <summary>
		/// Stored as an invariant-culture string, the same way LastKeyActivationTime is written.
		/// </summary>
		private static readonly DateTime LastDisplay = new DateTime(2026, 5, 1, 10, 0, 0);
		private static readonly TimeSpan Delay = TimeSpan.FromMinutes(5);
		private readonly Regedit _updater = new Regedit(Hive.CurrentUser, KeyPath);
		/// <summary>
		/// This subkey holds the LastKeyActivationTime that the product's activation provider
		/// reads.
		/// </summary>
		private readonly Regedit _product = new Regedit(Hive.CurrentUser, KeyPath + @"\Product");
		private readonly PeriodicSubscriptionsStateLoader _loader;
		/// <summary>
		/// This completes on the first SubscriptionsStateLoaded event with a copy of the list.
		/// </summary>
		private readonly TaskCompletionSource<List<Subscription>> _firstLoad = new TaskCompletionSource<List<Subscription>>();
		/// <summary>
		/// Every request is answered with this JSON, and the default is an empty array.
		/// </summary>
		private string _subscriptions = "[]";
		private Action _tick;
		private bool _tickStopped;
		private TimeSpan? _slept;
		private int _shown;
		private IPaymentInfo _paid;

		public UnsubscribeOfferTests()
		{
			Registry.CurrentUser.DeleteSubKeyTree(KeyPath, false);
			_loader = new PeriodicSubscriptionsStateLoader(this, "http://127.0.0.1/subscriptions", this, TimeSpan.FromHours(1));
		}

		void IAnalytics.HandleEvent(IEvent @event)
		{
		}

		// Counts the offers that would be shown on the UI thread; showing needs WPF.
		void IThreadDispatcher.Invoke(Action action) => _shown++;

		Task<string> IHttpClient.GetStringAsync(string url) => Task.FromResult(_subscriptions);

		// The loader's periodic load is run by hand through _tick.
		IScheduler ISchedulerFactory.CreateSchedulerFor(Action action, TimeSpan interval)
		{
			_tick = action;
			return this;
		}

		void IScheduler.Stop() => _tickStopped = true;

		/// <summary>
		/// Returns at once, so a requested delay costs no time; _slept stays null when no sleep was
		/// asked for.
		/// </summary>
		Task ISleeper.Sleep(TimeSpan timeSpan)
		{
			_slept = timeSpan;
			return Task.CompletedTask;
		}

		Currency IOfferCurrencyProvider.GetCurrency() => Currency.Euro;

		void IPaymentSystem.Pay(IPaymentInfo paymentInfo) => _paid = paymentInfo;

		public void Dispose()
		{
			_loader.Stop();
			Registry.CurrentUser.DeleteSubKeyTree(KeyPath, false);
		}

		private Task Run(int maximumNumberOfDisplay)
		{
			var offer = new UnsubscribeOffer(null, _loader, this, new Kiosk(this, this), this, this, new DisplayNumberCounter(_updater), maximumNumberOfDisplay,
				new LastDisplayTimeInfoProvider(_updater), new AggregatedLastKeyActivationInfoProvider(new[] { new LastKeyActivationInfoProvider(_product) }),
				this, Delay);
			// Attached after the offer's own handler, so it completes once the offer has seen the load.
			_loader.SubscriptionsStateLoaded += subscriptions => _firstLoad.TrySetResult(new List<Subscription>(subscriptions));
			return offer.Run();
		}

		// The first load runs on a pool thread; a hang fails the test instead of stalling the run.
		private async Task<List<Subscription>> FirstLoad()
		{
			// WhenAny returns whichever task finishes first, so if the 10-second delay wins,
			// Assert.Same fails.
			Assert.Same(_firstLoad.Task, await Task.WhenAny(_firstLoad.Task, Task.Delay(TimeSpan.FromSeconds(10))));
			return await _firstLoad.Task;
		}

		/// <summary>
		/// The first display happens only when the list is not empty and every subscription was
		/// cancelled by the user; it comes without a sleep.
		/// </summary>
		[Theory]
		[InlineData("[{isCanceledByUser: true}, {isCanceledByUser: true}]", 1)]
		[InlineData("[{isCanceledByUser: true}, {isCanceledByUser: false}]", 0)]
		[InlineData("[]", 0)]
		public async Task FirstDisplay_WaitsForSubscriptions_AllCancelledByTheUser(string subscriptions, int shown)
		{
			_subscriptions = subscriptions;
			await Run(2);
			await FirstLoad();
			// Calling the captured action shows that Run scheduled the loader; otherwise _tick
			// would still be null.
			_tick();

			Assert.Equal(shown, _shown);
			Assert.Null(_slept);
		}

		/// <summary>
		/// A count below the maximum with no newer key shows after sleeping Delay; a key activated
		/// after the last display, a count at the maximum, or a maximum of 0 blocks it. The loader
		/// is never scheduled here.
		/// </summary>
		[Theory]
		[InlineData(1, 2, null, true)]
		[InlineData(1, 2, -1, true)]
		[InlineData(1, 2, 1, false)]
		[InlineData(2, 2, null, false)]
		[InlineData(0, 0, null, false)]
		public async Task LaterDisplays_AfterTheDelay_BelowTheMaximum_WithoutANewKey(int displayed, int maximum, int? keyActivatedDaysAfterDisplay, bool shown)
		{
			using (var session = _updater.OpenSession())
			{
				// This value holds the display count that DisplayNumberCounter reads.
				session.SetValue("UnsubscribeOfferAlreadyShowTime", displayed);
				session.SetValue("UnsubscribeOfferLastDisplayTime", LastDisplay.ToString(CultureInfo.InvariantCulture));
			}
			if (keyActivatedDaysAfterDisplay.HasValue)
			{
				using (var session = _product.OpenSession())
				{
					session.SetValue("LastKeyActivationTime", LastDisplay.AddDays(keyActivatedDaysAfterDisplay.Value).ToString(CultureInfo.InvariantCulture));
				}
			}

			await Run(maximum);

			Assert.Equal(shown ? 1 : 0, _shown);
			Assert.Equal(shown ? Delay : (TimeSpan?)null, _slept);
			Assert.Null(_tick);
		}

		[Fact]
		public async Task Loader_ReadsTheSubscriptionsJson_UntilStopped()
		{
			// The camelCase JSON fields fill Subscription's properties, and "Inactive" parses to
			// the enum.
			_subscriptions = "[{\"status\": \"Inactive\", \"isCanceledByUser\": true, \"product\": \"dravoto-mega-pack-1-month\", \"expirationDate\": \"2026-06-01T00:00:00\"}]";
			_loader.SubscriptionsStateLoaded += subscriptions => _firstLoad.TrySetResult(new List<Subscription>(subscriptions));

			_loader.Start();
			var loaded = await FirstLoad();
			_loader.Stop();

			// Stop on the loader reaches IScheduler.Stop.
			Assert.True(_tickStopped);
			Assert.Equal(SubscriptionStatuses.Inactive, loaded[0].Status);
			Assert.True(loaded[0].IsCanceledByUser);
			Assert.Equal("dravoto-mega-pack-1-month", loaded[0].Product);
			Assert.Equal(new DateTime(2026, 6, 1), loaded[0].ExpirationDate);
		}

		[Fact]
		public void ViewModel_ShowsThePrice_AcceptOrdersThroughTheKiosk_CloseReports()
		{
			var viewModel = new UnsubscribeOfferViewModel(this);
			var closed = 0;
			// Accepting goes through the Kiosk to IPaymentSystem.Pay, which stores the payment in
			// _paid.
			viewModel.OfferAccepted += new Kiosk(this, this).OrderUnsubscribeOffer;
			viewModel.CloseClicked += () => closed++;

			// The Euro currency gives "29.95 EUR", and the link below carries it as 2995 cents.
			Assert.Equal("29.95 EUR", viewModel.Price);
			viewModel.AcceptCommand.Execute(null);
			Assert.Equal("https://sites.fastspring.com/obsania/product/dravotosupersale?tags=total=2995&currency=EUR",
				new ProductUpdaterFastSpringLinkGenerator().GenerateLinkFor(_paid));
			// Accepting the offer does not raise CloseClicked.
			Assert.Equal(0, closed);
			viewModel.CloseCommand.Execute(null);
			Assert.Equal(1, closed);
		}
	}
}
