/*
 * Tests which notifier NotifierProvider.GetNextNotifier picks. The inputs are settings built by
 * the Settings helper, a clock the test sets through _now, and a six-hour delay. Notifier is a
 * plain INotifier whose state each case sets directly. Provider marks the last notification as one
 * minute older than the delay, so the delay does not block a choice unless a test sets another
 * time.
 */
using System;
using System.Collections.Generic;
using Analytics;
using ProductUpdater.Model;
using ProductUpdater.Services;
using ProductUpdater.Services.NotificationDispatchers;
using ProductUpdater.ViewModels;
using Xunit;

namespace Dravoto.Tests.ProductUpdater
{
	public class NotifierProviderTests : ICurrentTimeProvider, IAnalytics
	{
		/// <summary>
		/// Notify does nothing here, so the provider decides only from the properties the test
		/// sets.
		/// </summary>
		private class Notifier : INotifier
		{
			public DateTime LastNotificationTime { get; set; }
			public DateTime LastNotificationPopupTimeProvidedByApplication { get; set; }
			public DateTime LastNotificationPopupTimeProvidedByInstaller { get; set; }
			public DateTime InstallationTimestamp { get; set; }
			public bool IsReady { get; set; } = true;
			public bool HasBeenDisplayed { get; set; }
			public bool NotificationWasShownAfterUpdateOrInstallation { get; set; }
			public bool ShouldSendStatistics { get; set; }
			public NotificationType NotificationType { get; set; }

			public void Notify()
			{
			}
		}

		private static readonly TimeSpan Delay = TimeSpan.FromHours(6);
		/// <summary>
		/// All times in these tests are relative to this fixed clock, and tests move it forward by
		/// reassigning it.
		/// </summary>
		private DateTime _now = new DateTime(2026, 5, 13, 12, 0, 0);

		DateTime ICurrentTimeProvider.GetCurrentDateTime() => _now;

		void IAnalytics.HandleEvent(IEvent @event)
		{
		}

		/// <summary>
		/// JSON needs lowercase literals, while bool.ToString gives "True" and "False".
		/// </summary>
		private static string B(bool value) => value ? "true" : "false";

		/// <summary>
		/// dayOfWeek is inserted as raw text after the last Fake_Update_Tray field, so callers pass
		/// it with a leading comma, for example ", UpdateDayOfWeek: 3"; the doubled braces produce
		/// literal JSON braces.
		/// </summary>
		private static Settings Settings(bool offer = false, bool gift = false, bool fake = false, string dayOfWeek = "", bool real = false, bool repeatedly = false)
		{
			return new Settings($@"{{
				Real_Update_Tray: {{ Enabled: {B(real)}, CycleIntervalInHours: 24, ShowRepeatedly: {B(repeatedly)} }},
				Fake_Update_Tray: {{ Enabled: {B(fake)}, FakeUpdateTrayTimeShownInSec: 10, CycleIntervalInDays: 14, FakeUpdateFirstShownSinceDaysAfterInstallation: 1 {dayOfWeek} }},
				Offer_Tray: {{ Enabled: {B(offer)}, ShowSinceDaysAfterInstallation: 2, IntervalBetweenOfferAndUpdateInMinutes: 5 }},
				Gift_Tray: {{ Enabled: {B(gift)}, ShowSinceDaysAfterClose: 3, TrayTimeShownInSec: 60 }} }}");
		}

		private NotifierProvider Provider(Settings settings, params INotifier[] notifiers)
		{
			var provider = new NotifierProvider(settings, notifiers, Delay, this);
			// Setting the time to Delay plus one minute ago means the delay has just passed.
			provider.UpdateLastNotificationTime(_now - Delay - TimeSpan.FromMinutes(1));
			return provider;
		}

		/// <summary>
		/// Thirty days since installation is past the offer's two days and the fake update's first
		/// day.
		/// </summary>
		private Notifier Update() => new Notifier { InstallationTimestamp = _now.AddDays(-30) };

		[Theory]
		[InlineData(2, true)]
		[InlineData(1, false)]
		public void Offer_ComesFirstFromItsDayOn_ThenUpdatesWaitTheInterval(int daysSinceInstallation, bool offerShown)
		{
			var offer = new Notifier { NotificationType = NotificationType.Offer, InstallationTimestamp = _now.AddDays(-daysSinceInstallation) };
			var update = Update();
			var provider = Provider(Settings(offer: true, real: true, repeatedly: true), update, offer);

			Assert.Same(offerShown ? offer : (INotifier)update, provider.GetNextNotifier());
			if (offerShown)
			{
				offer.HasBeenDisplayed = true;
				// Once the offer has been displayed, nothing comes until the clock moves 5 minutes
				// 11 seconds, and then the update follows.
				Assert.Null(provider.GetNextNotifier());
				_now = _now.AddMinutes(5).AddSeconds(11);
				Assert.Same(update, provider.GetNextNotifier());
			}
		}

		[Theory]
		[InlineData(3, true)]
		[InlineData(2, false)]
		public void Gift_ComesAfterItsDays_ThenUpdatesWaitTheInterval(int daysSinceInstallation, bool giftShown)
		{
			var settings = Settings(gift: true, real: true, repeatedly: true);
			// With ShowSinceDaysAfterClose at 3, a date 3 days back makes the gift the choice,
			// while 2 days back yields the update.
			var gift = new GiftViewModel(this, settings, _now.Date.AddDays(-daysSinceInstallation), null);
			var update = Update();
			var provider = Provider(settings, update, gift);

			var next = provider.GetNextNotifier();
			Assert.Same(giftShown ? gift : (INotifier)update, next);
			if (giftShown)
			{
				// Calling the gift's own Notify is what marks it displayed, and then the update
				// waits until the clock has moved 5 minutes 61 seconds.
				next.Notify();
				Assert.Null(provider.GetNextNotifier());
				_now = _now.AddMinutes(5).AddSeconds(61);
				Assert.Same(update, provider.GetNextNotifier());
			}
		}

		[Theory]
		[InlineData(0, 2, true)]
		[InlineData(1, 2, false)]
		[InlineData(1, 40, true)]
		public void FakeUpdate_OnItsDayOfWeek_OrFirstAfterInstallation(int daysFromToday, int daysSinceShownByApplication, bool shown)
		{
			var update = Update();
			update.IsReady = false;
			update.LastNotificationTime = update.LastNotificationPopupTimeProvidedByApplication = _now.AddDays(-daysSinceShownByApplication);
			// The offset is added to today's weekday modulo 7, so Saturday (6) plus 1 becomes
			// Sunday (0).
			var day = ((int)_now.DayOfWeek + daysFromToday) % 7;
			var provider = Provider(Settings(fake: true, dayOfWeek: ", UpdateDayOfWeek: " + day), update);

			Assert.Same(shown ? update : null, provider.GetNextNotifier());
			// ShouldSendStatistics becomes true exactly when the fake update is chosen.
			Assert.Equal(shown, update.ShouldSendStatistics);
		}

		[Theory]
		[InlineData(true, 15, true)]
		[InlineData(true, 13, false)]
		[InlineData(false, 2, true)]
		public void FakeUpdate_WithoutDayOfWeek_AfterTheCycleOrTheFirstDays(bool shownAfterInstallation, int daysSinceLastNotification, bool shown)
		{
			var update = Update();
			update.IsReady = false;
			update.NotificationWasShownAfterUpdateOrInstallation = shownAfterInstallation;
			update.LastNotificationTime = _now.AddDays(-daysSinceLastNotification);

			Assert.Same(shown ? update : null, Provider(Settings(fake: true), update).GetNextNotifier());
		}

		[Fact]
		public void WithoutAnOfferSection_UpdatesStillCome()
		{
			var settings = Settings(real: true, repeatedly: true);
			// A null Offer section must not stop updates from coming.
			settings.Offer = null;
			var update = Update();

			Assert.Same(update, Provider(settings, update).GetNextNotifier());
		}

		[Theory]
		[InlineData(true, 7, true, true)]
		[InlineData(true, 5, false, false)]
		[InlineData(false, 7, true, false)]
		[InlineData(false, 7, false, true)]
		public void RealUpdate_AfterTheDelay_RepeatedOnlyWhenShowRepeatedly(bool repeatedly, int hoursSinceLastNotification, bool displayed, bool shown)
		{
			var update = Update();
			update.HasBeenDisplayed = displayed;
			var notReady = Update();
			notReady.IsReady = false;
			var provider = Provider(Settings(real: true, repeatedly: repeatedly), notReady, update);
			// This overrides the time Provider set, so the delay check uses the case's hours.
			provider.UpdateLastNotificationTime(_now.AddHours(-hoursSinceLastNotification));

			Assert.Same(shown ? update : null, provider.GetNextNotifier());
		}
	}
}
