/*
 * Exercises the analytics hub with a Google Analytics sender and a backend JSON sender. Each
 * sender uses an HttpClient whose requests the test reads back from its own RecordingHandler. Hits
 * shuts the hub down first, so held events are flushed, then splits each recorded Google body into
 * form fields. The tests cover field values, trimming, events sent once per session, delayed
 * events, toggle-driven categories, tracking ids per application, unknown events and backend
 * permission.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Analytics;
using Analytics.AnalyticsProperties;
using Analytics.Dravoto;
using Analytics.Events.FVC;
using Analytics.Events.FVD;
using Analytics.Events.KingLevel;
using Analytics.Events.ProductUpdater;
using Analytics.Google;
using Newtonsoft.Json.Linq;
using Toggling;
using Xunit;

namespace Dravoto.Tests.Analytics
{
	public class AnalyticsTests
	{
		/// <summary>
		/// Only has to match the URI that the recorded backend requests are asserted against.
		/// </summary>
		private const string BackendUrl = "http://127.0.0.1:9/events";
		/// <summary>
		/// Separate handlers let each test tell Google hits apart from backend posts.
		/// </summary>
		private readonly RecordingHandler _google = new RecordingHandler();
		private readonly RecordingHandler _backend = new RecordingHandler();

		/// <summary>
		/// allowedSendToServer goes into the backend sender's properties. throwOnUnhandledEvent
		/// makes the hub throw NotSupportedException for an event that no sender accepts.
		/// </summary>
		private global::Analytics.Analytics CreateHub(bool allowedSendToServer = true, bool throwOnUnhandledEvent = false)
		{
			var senders = new List<IAnalyticsSender>
			{
				new GoogleAnalyticsSender(new HttpClient(_google), "client-1"),
				new DravotoAnalyticsSender(new HttpClient(_backend), BackendUrl, "user-1", new AnalyticsProperties(allowedSendToServer))
			};
			return new global::Analytics.Analytics(throwOnUnhandledEvent, senders);
		}

		private List<Dictionary<string, string>> Hits(global::Analytics.Analytics hub)
		{
			// Shutdown releases delayed events such as MegaPackAdvertisingShow, so the hits are
			// read only after it.
			hub.HandleApplicationShutdown();
			// Form bodies turn '+' into a space before unescaping. For example "a+b%2B" becomes "a
			// b+".
			return _google.Requests.Select(r => r.Body.Split('&')
				.Select(pair => pair.Split('='))
				.ToDictionary(pair => pair[0], pair => Uri.UnescapeDataString(pair[1].Replace('+', ' ')))).ToList();
		}

		[Fact]
		public void HubPostsOneHitWithTheFormFieldsOfTheEvent()
		{
			var hub = CreateHub();

			hub.HandleEvent(new FvdApplicationLaunchEvent("FVD", "4.1"));

			var hit = Assert.Single(Hits(hub));
			Assert.Equal("http://www.google-analytics.com/collect", _google.Requests[0].Request.RequestUri.AbsoluteUri);
			Assert.Equal(new Dictionary<string, string>
			{
				["v"] = "1", ["t"] = "event", ["tid"] = "UA-XXXXXXXX-2", ["cid"] = "client-1", ["ec"] = "Launch",
				["ea"] = "Start", ["cd1"] = "FVD", ["cd2"] = "4.1", ["sc"] = "start"
			}, hit);
		}

		[Fact]
		public void LongFieldsAreTrimmedAndAbsentLabelIsLeftOut()
		{
			var hub = CreateHub();

			hub.HandleEvent(new CustomProductUpdaterEvent(new string('c', 200), new string('a', 600)));

			var hit = Assert.Single(Hits(hub));
			Assert.Equal(150, hit["ec"].Length);
			Assert.Equal(500, hit["ea"].Length);
			Assert.False(hit.ContainsKey("el"));
		}

		[Fact]
		public void WizardEventIsSentOncePerWizardSession()
		{
			var hub = CreateHub();
			var session = Guid.NewGuid();

			hub.HandleEvent(new MegaPackShowWizardEvent(session));
			hub.HandleEvent(new MegaPackShowWizardEvent(session));
			// Two sessions and three events: the repeat in the first session is dropped, which
			// leaves two hits.
			hub.HandleEvent(new MegaPackShowWizardEvent(Guid.NewGuid()));

			Assert.Equal(2, Hits(hub).Count(hit => hit["ea"] == "show_purchase_form"));
		}

		[Fact]
		public void DelayedEventIsSentAtShutdownOnlyWhenItStillNeedsTo()
		{
			var sender = new GoogleAnalyticsSender(new HttpClient(_google), "client-1");
			var shown = new MegaPackAdvertisingShow();
			var dropped = new MegaPackAdvertisingShow();

			// Send accepts both events, yet nothing is posted until shutdown, and only the event
			// whose NeedToSend is set goes out then.
			Assert.True(sender.Send(shown));
			Assert.True(sender.Send(dropped));
			shown.NeedToSend = true;
			Assert.Empty(_google.Requests);

			var hit = Assert.Single(Hits(new global::Analytics.Analytics(false, new List<IAnalyticsSender> { sender })));
			Assert.Equal("Mega Pack", hit["ec"]);
			Assert.Equal("show_banner", hit["ea"]);
		}

		[Fact]
		public void CategoryFollowsTheFreeFvdToggle()
		{
			var hub = CreateHub();
			try
			{
				hub.HandleEvent(new MaxDownloadsCountAtSameTimeEvent(3));
				// Configuration.Add is a static call, so the finally block turns the toggle off
				// again for later tests.
				Configuration.Add(new FreeFvdConfigToggle(true));
				hub.HandleEvent(new MaxDownloadsCountAtSameTimeEvent(3));
			}
			finally
			{
				Configuration.Add(new FreeFvdConfigToggle(false));
			}

			// Sorted so the check does not depend on the order in which the two hits were
			// recorded.
			Assert.Equal(new[] { "Download", "Download_free" }, Hits(hub).Select(hit => hit["ec"]).OrderBy(c => c));
		}

		[Theory]
		[InlineData(App.Fvc, "UA-XXXXXXXX-10")]
		[InlineData(App.Fvd, "UA-XXXXXXXX-48")]
		public void ExitOfferGoesToTheTrackingIdOfItsApplication(App app, string trackingId)
		{
			var hub = CreateHub();

			hub.HandleEvent(new ExitOfferOpened(app));

			var hit = Assert.Single(Hits(hub));
			Assert.Equal(trackingId, hit["tid"]);
			Assert.Equal("Exit Popup", hit["ec"]);
		}

		[Fact]
		public void UnknownEventIsDeclinedByBothSendersAndTheStrictHubThrows()
		{
			var unknown = new UnknownEvent();
			var google = new GoogleAnalyticsSender(new HttpClient(_google), "client-1");

			Assert.False(google.Send(unknown));
			Assert.False(new DravotoAnalyticsSender(new HttpClient(_backend), BackendUrl, "user-1", new AnalyticsProperties(true)).Send(unknown));
			Assert.Throws<NotSupportedException>(() => CreateHub(throwOnUnhandledEvent: true).HandleEvent(unknown));
			// Shutting down the Google sender shows that it kept no delayed hit for the unknown
			// event either.
			google.HandleApplicationShutdown();
			Assert.Empty(_google.Requests);
			Assert.Empty(_backend.Requests);
		}

		[Fact]
		public void BackendGetsTheEventAsJsonWhenSendingIsAllowed()
		{
			var hub = CreateHub();

			hub.HandleEvent(new PasteUrlEvent("https://video.example/v"));
			hub.HandleEvent(new ConvertWithFileEvent(new { Format = "mp4" }));
			hub.HandleApplicationShutdown();
			// Polls for up to five seconds until both backend requests have been recorded before
			// reading them.
			SpinWait(() => _backend.Requests.Count == 2);

			// Sorted by event_type, so convert_with comes before paste_url whatever order they
			// arrived in.
			var posted = _backend.Requests.Select(r => JObject.Parse(r.Body)).OrderBy(j => (string)j["event_type"]).ToList();
			Assert.All(_backend.Requests, r => Assert.Equal(BackendUrl, r.Request.RequestUri.AbsoluteUri));
			Assert.Equal("user-1", (string)posted[0]["user_guid"]);
			Assert.Equal("convert_with", (string)posted[0]["event_type"]);
			Assert.Equal("mp4", (string)posted[0]["event_description"]["Format"]);
			Assert.Equal("paste_url", (string)posted[1]["event_type"]);
			Assert.Equal("https://video.example/v", (string)posted[1]["event_description"]);
		}

		[Fact]
		public void BackendGetsNothingWhenSendingIsNotAllowed()
		{
			var hub = CreateHub(allowedSendToServer: false);

			hub.HandleEvent(new PasteUrlEvent("https://video.example/v"));

			Assert.Empty(_backend.Requests);
		}

		private class UnknownEvent : IEvent
		{
		}

		private static void SpinWait(Func<bool> condition)
		{
			// Returns after five seconds even if the condition is still false; the assertions that
			// follow then report the failure.
			System.Threading.SpinWait.SpinUntil(condition, TimeSpan.FromSeconds(5));
		}
	}
}
