using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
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
	public class UnsubscribeOfferTests : IAnalytics, IThreadDispatcher, IHttpClient, IOfferCurrencyProvider, IPaymentSystem, IDisposable
	{
		private const string KeyPath = @"Software\DravotoUnsubscribeOfferTest";
		private static readonly DateTime LastDisplay = new DateTime(2026, 5, 1, 10, 0, 0);
		private readonly Regedit _updater = new Regedit(Hive.CurrentUser, KeyPath);
		private readonly Regedit _product = new Regedit(Hive.CurrentUser, KeyPath + @"\Product");
		private readonly PeriodicSubscriptionsStateLoader _loader;
		private string _subscriptions = "[]";
		private int _requests;
		private int _shown;
		private IPaymentInfo _paid;

		public UnsubscribeOfferTests()
		{
			Registry.CurrentUser.DeleteSubKeyTree(KeyPath, false);
			_loader = new PeriodicSubscriptionsStateLoader(this, "http://127.0.0.1/subscriptions", new SchedulerFactory(), TimeSpan.FromMilliseconds(50));
		}

		void IAnalytics.HandleEvent(IEvent @event)
		{
		}

		// Counts the offers that would be shown on the UI thread; showing needs WPF.
		void IThreadDispatcher.Invoke(Action action) => Interlocked.Increment(ref _shown);

		Task<string> IHttpClient.GetStringAsync(string url)
		{
			Interlocked.Increment(ref _requests);
			return Task.FromResult(_subscriptions);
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
				new Sleeper(), TimeSpan.FromMilliseconds(10));
			return offer.Run();
		}

		private static void WaitFor(Func<bool> condition)
		{
			for (var i = 0; i < 100 && !condition(); i++)
			{
				Thread.Sleep(50);
			}
		}

		[Theory]
		[InlineData("[{isCanceledByUser: true}, {isCanceledByUser: true}]", 1)]
		[InlineData("[{isCanceledByUser: true}, {isCanceledByUser: false}]", 0)]
		[InlineData("[]", 0)]
		public void FirstDisplay_WaitsForSubscriptions_AllCancelledByTheUser(string subscriptions, int shown)
		{
			_subscriptions = subscriptions;
			Run(2).Wait();

			WaitFor(() => _shown > 0 || _requests > 2);
			Thread.Sleep(200);
			var requests = _requests;
			Thread.Sleep(200);

			Assert.Equal(shown, _shown);
			if (shown == 1)
			{
				Assert.Equal(requests, _requests);
			}
		}

		[Theory]
		[InlineData(1, 2, null, true)]
		[InlineData(1, 2, -1, true)]
		[InlineData(1, 2, 1, false)]
		[InlineData(2, 2, null, false)]
		[InlineData(0, 0, null, false)]
		public void LaterDisplays_AfterTheDelay_BelowTheMaximum_WithoutANewKey(int displayed, int maximum, int? keyActivatedDaysAfterDisplay, bool shown)
		{
			using (var session = _updater.OpenSession())
			{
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

			Run(maximum).Wait();

			Assert.Equal(shown ? 1 : 0, _shown);
			Assert.Equal(0, _requests);
		}

		[Fact]
		public void Loader_ReadsTheSubscriptionsJson_UntilStopped()
		{
			_subscriptions = "[{\"status\": \"Inactive\", \"isCanceledByUser\": true, \"product\": \"dravoto-mega-pack-1-month\", \"expirationDate\": \"2026-06-01T00:00:00\"}]";
			var loaded = new List<Subscription>();
			_loader.SubscriptionsStateLoaded += subscriptions =>
			{
				lock (loaded)
				{
					loaded.AddRange(subscriptions);
				}
			};

			_loader.Start();
			WaitFor(() => _requests > 2);
			_loader.Stop();
			Thread.Sleep(100);
			var requests = _requests;
			Thread.Sleep(200);

			Assert.Equal(requests, _requests);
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
			viewModel.OfferAccepted += new Kiosk(this, this).OrderUnsubscribeOffer;
			viewModel.CloseClicked += () => closed++;

			Assert.Equal("29.95 EUR", viewModel.Price);
			viewModel.AcceptCommand.Execute(null);
			Assert.Equal("https://sites.fastspring.com/obsania/product/dravotosupersale?tags=total=2995&currency=EUR",
				new ProductUpdaterFastSpringLinkGenerator().GenerateLinkFor(_paid));
			Assert.Equal(0, closed);
			viewModel.CloseCommand.Execute(null);
			Assert.Equal(1, closed);
		}
	}
}
