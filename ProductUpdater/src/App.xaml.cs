/*
 * Starts the updater and schedules its notifications. It reads two optional delay overrides from
 * the command line, builds analytics and the remote settings, and creates a notification window
 * and view model for each installed product that the config toggles allow. For the Quick product
 * it also adds a gift window and a tray push offer window. It then spaces the notifications evenly
 * over the update cycle, starts the unsubscribe offer and hands every notifier to a dispatcher.
 * _analytics and _settings are shared fields, so they must be set before the view models and the
 * offer that read them are built.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Windows;
using Analytics;
using Analytics.Events.FVC;
using Analytics.Google;
using Common.Tools;
using Common.Tools.Web;
using FmUpdater;
using Monetization.Packs;
using ProductUpdater.Model;
using ProductUpdater.Model.Experiments;
using ProductUpdater.Services;
using ProductUpdater.Services.NotificationDispatchers;
using ProductUpdater.Tools;
using ProductUpdater.ViewModels;
using Toggling;
using Toggling.Experiments;

namespace ProductUpdater
{
	public partial class App
	{
		/// <summary>
		/// Holds a reference to each window created at startup: one per product, plus the gift and
		/// tray push offer windows when they are created.
		/// </summary>
		private readonly List<object> _views = new List<object>();

		/// <summary>
		/// Kept in a field so the dispatcher outlives App_OnStartup once it returns.
		/// </summary>
		private NotificationDispatcher _dispatcher;
		private UnsubscribeOffer _unsubscribeOffer;
		/// <summary>
		/// Set by InitializeAnalytics. StartUnsubscribeOffer reads this field directly, so
		/// analytics must be initialized before that call.
		/// </summary>
		private IAnalytics _analytics;
		/// <summary>
		/// StartUnsubscribeOffer reads the maximum display count from this field, so it must be
		/// assigned before that call.
		/// </summary>
		private Settings _settings;
		private StreamWriter _stdOutWriter;

		/// <summary>
		/// Runs once at startup. If either delay argument is invalid, it prints a message and shuts
		/// down with exit code 1 before any window, analytics or offer is created.
		/// </summary>
		public void App_OnStartup(object sender, StartupEventArgs args)
		{
			IncompleteFeatures.Add(new ProductUpdaterPeepholeFeature());
			// The three config toggles are registered with false. IsInappropriateConfiguration
			// reads them to decide which products get no notification window.
			Configuration.Add(new FreeFvdConfigToggle(false));
			Configuration.Add(new FreeFvdForWebDownloaderConfigToggle(false));
			Configuration.Add(new GrowthTeamConfigToggle(false));

			// Passed to the installed-application provider and to the Quick product's offer setup.
			var environmentProvider = new EnvironmentProvider(new Regedit(Hive.CurrentUser, @"SOFTWARE\Dravoto"));
			var notifiers = new List<INotifier>();
			var firstNotificationDelayKey = "FirstNotificationDelay";
			// Default wait before the first notification. A FirstNotificationDelay argument of 90
			// replaces it with 90 seconds.
			var firstNotificationDelay = TimeSpan.FromMinutes(5);
			var unsubscribeOfferDelayForOpenKey = "UnsubscribeOfferDelay";
			// Default delay before a repeated unsubscribe offer. An UnsubscribeOfferDelay argument
			// overrides it, given in seconds.
			var unsubscribeOfferDelay = TimeSpan.FromMinutes(5);

			var httpClient = new CustomHttpClient();

			var parsedArgs = Arguments.Parse(Environment.CommandLine);
			if (parsedArgs.ArgumentDictionary.ContainsKey(firstNotificationDelayKey))
			{
				var firstNotificationDelayAsObject = parsedArgs[firstNotificationDelayKey];
				// The value must parse as an int. A missing value or text such as "abc" fails the
				// check, while a negative number still parses.
				if (firstNotificationDelayAsObject == null || !int.TryParse(firstNotificationDelayAsObject.ToString(), out var delayInSeconds))
				{
					Console.WriteLine($"invalid {firstNotificationDelayKey} value: {firstNotificationDelayAsObject}");
					// The return matters because Shutdown does not end this method, and without it
					// startup would go on with a bad delay.
					Application.Current.Shutdown(1);
					return;
				}
				firstNotificationDelay = TimeSpan.FromSeconds(delayInSeconds);
			}

			if (parsedArgs.ArgumentDictionary.ContainsKey(unsubscribeOfferDelayForOpenKey))
			{
				var unsubscribeOfferDelayAsObject = parsedArgs[unsubscribeOfferDelayForOpenKey];
				if (unsubscribeOfferDelayAsObject == null || !int.TryParse(unsubscribeOfferDelayAsObject.ToString(), out var delayInSeconds))
				{
					Console.WriteLine($"invalid UnsubscribeOfferDelay value: {unsubscribeOfferDelayAsObject}");
					Application.Current.Shutdown(1);
					return;
				}
				unsubscribeOfferDelay = TimeSpan.FromSeconds(delayInSeconds);
			}

			// Collects the progress lines written below and is handed on to the dispatcher.
			var peepholeStream = new Peephole();

			// The same id is used for analytics, the subscriptions address and the analytics
			// parameters of the Quick product's offer.
			var userGuid = GetUserId();

			InitializeAnalytics(userGuid.ToString("D"));

			var installedApplicationProvider = new InstalledApplicationProvider(environmentProvider, httpClient);
			// The settings JSON comes from SettingsRetriever, at an address built from the entry
			// assembly's version.
			_settings = new Settings(GetSettingsJson());

			// Each product that is kept gets its view model registered as a notifier, so the
			// dispatcher drives it. Its view is kept in _views.
			foreach (var app in installedApplicationProvider.InstalledApplicatons)
			{
				if (IsInappropriateConfiguration(app.AppType))
				{
					continue;
				}

				var vm = new ProductUpdateViewModel(app, _analytics, _settings);
				var view = new ProductUpdateView { DataContext = vm };
				_views.Add(view);
				notifiers.Add(vm);
				peepholeStream.WriteLine($"Add notification window for {app.AppType}");
			}

			peepholeStream.WriteLine(string.Empty);

			// The Quick product is searched for in the full list, so its gift and tray offers are
			// set up even when the GrowthTeam toggle skipped its product window.
			var fvcApp = installedApplicationProvider.InstalledApplicatons.FirstOrDefault(app => app.AppType == AppType.Quick);
			if (fvcApp != null)
			{
				SetupTrayPushNotificationsForFvc(fvcApp, notifiers, userGuid, _analytics, _settings, _views, environmentProvider, httpClient);
			}

			// Must run after the FVC setup, which appends its notifiers.
			var delayBetweenNotifications = CalculateDelayBetweenNotifications(notifiers.Count, _settings);

			peepholeStream.WriteLine($"Delay between notifications: {delayBetweenNotifications}");
			peepholeStream.WriteLine($"First notification delay: {firstNotificationDelay}");
			peepholeStream.WriteLine(string.Empty);

			// Receives every installed product, including those skipped above.
			StartUnsubscribeOffer(installedApplicationProvider.InstalledApplicatons, userGuid, httpClient, unsubscribeOfferDelay);

			// The provider and the dispatcher are given the same spacing, which was computed from
			// the final notifier count.
			var notifierProvider = new NotifierProvider(_settings, notifiers, delayBetweenNotifications, new CurrentTimeProvider());
			_dispatcher = new NotificationDispatcher(Dispatcher, notifierProvider, firstNotificationDelay, delayBetweenNotifications, _settings, peepholeStream);
			_dispatcher.Dispatch();
		}

		/// <summary>
		/// Vpd is skipped when either FreeFvd toggle is enabled, and Quick is skipped when the
		/// GrowthTeam toggle is enabled. Every other product type is always kept.
		/// </summary>
		private bool IsInappropriateConfiguration(AppType applicationAppType)
		{
			var appIsFreeFvd = Configuration.IsEnabled<FreeFvdConfigToggle>() || Configuration.IsEnabled<FreeFvdForWebDownloaderConfigToggle>();
			if (applicationAppType == AppType.Vpd && appIsFreeFvd)
			{
				return true;
			}

			if (applicationAppType == AppType.Quick && Configuration.IsEnabled<GrowthTeamConfigToggle>())
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Appends to the caller's lists. The gift view model, when created, comes before the tray
		/// push offer view model, which is added in every case.
		/// </summary>
		private void SetupTrayPushNotificationsForFvc(DravotoApplication fvcApp, IList<INotifier> viewModels, Guid userId, IAnalytics analytics, Settings settings, IList<object> views, IEnvironmentProvider environmentProvider, IHttpClient httpClient)
		{
			// The gift is offered only before it is obtained, only in the OfferAppear variant, only when
			// the settings have a gift section, and not once WebPackActivated is set (false when absent).
			if (fvcApp.IsGiftObtain == false)
			{
				bool webFvcPackActivated;
				// The read-only session is disposed right after the single flag is read.
				using (var session = new Regedit(Hive.CurrentUser, @"Software\Dravoto\DravotoVideoConverter").OpenReadonlySession())
				{
					webFvcPackActivated = session.GetValue("WebPackActivated", false);
				}

				// The experiment is looked up only while the gift has not been obtained, so its
				// first-launch event can fire only then.
				var giftExperimentVariant = InitGiftExperiment(analytics);
				if (giftExperimentVariant == GiftExperimentVariants.OfferAppear && settings.Gift != null)
				{
					// The time of day is dropped. With ShowSinceDaysAfterClose = 3, a product
					// installed on day D shows the gift from D+3 onward.
					var showGiftViewFrom = fvcApp.InstallationTimestamp.Date.AddDays(settings.Gift.ShowSinceDaysAfterClose);
					if (showGiftViewFrom <= DateTime.Now.Date && !webFvcPackActivated)
					{
						// The gift view model gets its own registry handle on the same key that
						// the WebPackActivated flag is read from.
						var giftViewModel = new GiftViewModel(analytics, settings, fvcApp.InstallationTimestamp.Date, new Regedit(Hive.CurrentUser, @"Software\Dravoto\DravotoVideoConverter"));

						var giftView = new GiftView { DataContext = giftViewModel };
						views.Add(giftView);
						viewModels.Add(giftViewModel);
					}
				}
			}

			var commonAnalyticsParameters = new CommonAnalyticsParameters
			{
				UserId = userId.ToString("D"),
				Language = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName,
				ShortAppName = "Push Offer",
				Country = GeoIpDataGetter.Instance.CurrentCountry
			};

			var paymentParametersBuilder = new PaymentParametersBuilder(commonAnalyticsParameters, fvcApp.InstallationTimestamp.Date);
			var trayPushOfferAnalyticsSender = new WebPaymentAnalyticsSender(httpClient, paymentParametersBuilder, environmentProvider);

			var pricesProvider = new MegaPackTwoPricesProvider(new FvcRemotePricesGetter(environmentProvider));

			// Display time comes from the settings in seconds, so a value of 30 shows the offer
			// for 30 seconds.
			var trayPushOfferViewModel = new TrayPushOfferViewModel(new TrayMegaPackOfferModel(fvcApp, new RegistryHelper(), trayPushOfferAnalyticsSender, pricesProvider, analytics, "MEGA_PACK_PRODUCT_CODE"), TimeSpan.FromSeconds(settings.FakeUpdateTray.FakeUpdateTrayTimeShownInSec));
			var trayPushOfferView = new TrayPushOfferView { DataContext = trayPushOfferViewModel };

			views.Add(trayPushOfferView);
			viewModels.Add(trayPushOfferViewModel);
		}

		/// <summary>
		/// The offer to users who cancelled every subscription. Its count and last display time are
		/// kept under the updater's key; key activations are read from each installed product's key.
		/// </summary>
		private void StartUnsubscribeOffer(IEnumerable<DravotoApplication> apps, Guid userId, IHttpClient httpClient, TimeSpan delay)
		{
			// This key holds the offer's display counter and its last display time.
			var regedit = new Regedit(Hive.CurrentUser, @"Software\Dravoto\ProductUpdater");
			var currencyProvider = new OfferCurrencyProvider();
			// The subscription state is reloaded every hour from an address that includes the user
			// id in "D" form.
			var subscriptionsLoader = new PeriodicSubscriptionsStateLoader(httpClient, string.Format(SubscriptionsUrlTemplate, userId.ToString("D")), new SchedulerFactory(), TimeSpan.FromHours(1));
			var kiosk = new Kiosk(new FastSpringSystem(new AsyncExecutor(), new UrlOpener(), new ProductUpdaterFastSpringLinkGenerator(), null), currencyProvider);
			// One provider is built for each product, each reading the key named by
			// AppType.GetString(). The aggregate combines them.
			var lastKeyActivationInfoProvider = new AggregatedLastKeyActivationInfoProvider(apps
				.Select(app => new LastKeyActivationInfoProvider(new Regedit(Hive.CurrentUser, @"Software\Dravoto\" + app.AppType.GetString()))).ToList());

			_unsubscribeOffer = new UnsubscribeOffer(new UnsubscribeOfferViewFactory(), subscriptionsLoader, currencyProvider, kiosk, _analytics,
				new ThreadDispatcher(Dispatcher), new DisplayNumberCounter(regedit), _settings.OfferOnUnsubscribeMaximumNumberOfDisplay,
				new LastDisplayTimeInfoProvider(regedit), lastKeyActivationInfoProvider, new Sleeper(), delay);
			// The offer is started here, before the notification dispatcher begins.
			_unsubscribeOffer.Run();
		}

		/// <summary>
		/// Returns the assigned variant. The experiment event is sent only on the experiment's
		/// first launch.
		/// </summary>
		private GiftExperimentVariants InitGiftExperiment(IAnalytics analytics)
		{
			var giftExperiment = new VideoConverterExperiments().Gift;
			if (giftExperiment.IsFirstLaunched)
			{
				analytics.HandleEvent(new ExperimentGiftOnFirstStartEvent(giftExperiment.Variant.ToString()));
			}

			return giftExperiment.Variant;
		}

		private void InitializeAnalytics(string userId)
		{
			var googleSender = new GoogleAnalyticsSender(new HttpClient(), userId);
			var senders = new List<IAnalyticsSender> { googleSender };
			_analytics = new Analytics.Analytics(false, senders);
		}

		/// <summary>
		/// Reads the GUID value from the local-machine key. When the value is absent, a new random
		/// GUID is used for this run, and nothing here stores it.
		/// </summary>
		private Guid GetUserId()
		{
			var regedit = new Regedit(Hive.LocalMachine, @"Software\Dravoto");
			Guid guid;
			using (var session = regedit.OpenReadonlySession())
			{
				Guid.TryParse(session.GetValue("GUID", Guid.NewGuid().ToString()), out guid);
			}
			return guid;
		}

		private static TimeSpan CalculateDelayBetweenNotifications(int notifiersCount, Settings settings)
		{
			// One tick is added before dividing. 24 h is 864,000,000,000 ticks, so 4 notifiers
			// give exactly 6 h after integer division. Zero notifiers divide by one.
			var updateCycledIntervalInTicks = TimeSpan.FromHours(settings.RealUpdateTray.CycleIntervalInHours).Add(TimeSpan.FromTicks(1)).Ticks;
			// Another example: with a 24 h cycle and 5 notifiers, 864,000,000,001 / 5 gives
			// 172,800,000,000 ticks, which is 4 h 48 min.
			return TimeSpan.FromTicks(updateCycledIntervalInTicks / Math.Max(notifiersCount, 1));
		}

		private string GetSettingsJson() => new SettingsRetriever().GetSettings(GetSettingsUrl());

		private static string SubscriptionsUrlTemplate => "https://subscriptions.dravoto.example/api/v1/users/{0}/subscriptions";

		private static string RemoteSettingsUrlTemplate => "http://settings-host.example/settings/updater_settings.{0}.json";

		private string GetSettingsUrl() => string.Format(RemoteSettingsUrlTemplate, Assembly.GetEntryAssembly().GetName().Version.ToString(3));
	}
}
