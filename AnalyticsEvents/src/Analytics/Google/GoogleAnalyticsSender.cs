/*
 * Turns application analytics events into Google Analytics event hits and posts them as
 * form-encoded requests to the collect endpoint. Send pattern-matches each IEvent to a tracking
 * id, category, action and optional label, and every branch ends in SendGoogleAnalyticsEvent. That
 * method builds the body with the Build DSL and starts an HTTP POST without awaiting it. Posts in
 * flight are kept in a list guarded by _locker so HandleApplicationShutdown can wait for them.
 * Events implementing IDelayedEvent are only stored, and are checked at shutdown to decide whether
 * to send. Events routed through SendGoogleAnalyticsEventOnce are deduplicated by type and wizard
 * session id for the life of the instance.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Analytics.Events;
using Analytics.Events.FAC;
using Analytics.Events.FVC;
using static Analytics.Events.FVC.ActivationHypothesis;
using static Analytics.Events.FVC.GTAdvancedSubscription;
using Analytics.Events.FVC.SplitTests.FvcInApp;
using Analytics.Events.FVD;
using Analytics.Events.FVD.AdvancedCrossSaleSplitTest;
using Analytics.Events.FVD.FvdRemoveBrandingAttentionPopup;
using Analytics.Events.FVD.PremiumPack;
using Analytics.Events.KingLevel;
using Analytics.Events.ProductUpdater;
using Analytics.Google.DSL;
using Toggling;

namespace Analytics.Google
{
	/// <summary>
	/// Acts both as an event sink, through Send, and as a shutdown participant, through
	/// HandleApplicationShutdown. Send may be called many times before shutdown. Delayed events
	/// only reach the network if HandleApplicationShutdown runs.
	/// </summary>
	public class GoogleAnalyticsSender : IAnalyticsSender, IApplicationShutdownHandler
	{
		/// <summary>
		/// None means the hit carries no session parameter. Start and End are lowercased to "start"
		/// and "end" when the hit is built.
		/// </summary>
		private enum SessionControl
		{
			None,
			Start,
			End
		}

		/// <summary>
		/// Carries everything one hit needs except the client id, which the sender adds from its
		/// own field. Most call sites fill it through the four-string SendGoogleAnalyticsEvent
		/// overload; only the launch event sets dimensions and session control.
		/// </summary>
		private class GoogleAnalyticsEventInfo
		{
			public string TrackingId { get; }
			public string Category { get; }
			public string Action { get; }
			public string Label { get; }
			/// <summary>
			/// Get-only, yet still fillable from an object initializer: a nested collection
			/// initializer calls Add on this existing list. Values go to WithCustomDimensions in
			/// insertion order.
			/// </summary>
			public IList<string> CustomDimensions { get; }
			/// <summary>
			/// Left settable, unlike the other properties, so an object initializer can switch a
			/// hit to Start or End after construction.
			/// </summary>
			public SessionControl SessionControl { get; set; }

			public GoogleAnalyticsEventInfo(string trackingId, string category, string action, string label = null)
			{
				TrackingId = trackingId;
				Category = category;
				Action = action;
				Label = label;
				// Starts empty rather than null, so every hit passes a list to
				// WithCustomDimensions even when no dimensions were added.
				CustomDimensions = new List<string>();
				SessionControl = SessionControl.None;
			}
		}

		/// <summary>
		/// Every hit is posted to this single endpoint; only the form fields differ between events.
		/// </summary>
		private const string GoogleAnalyticsApiUrl = "http://www.google-analytics.com/collect";
		private readonly HttpClient _httpClient;
		private readonly string _clientId;
		private readonly NumberFormatInfo _numberFormatInfo;
		/// <summary>
		/// Property ids that hits are routed to. The Send switch picks one per event type, and
		/// SendGoogleAnalyticsEventForExitOffer picks one per application.
		/// </summary>
		private const string GoldPackSalesPipelineTrackingId = "UA-XXXXXXXX-10";
		private const string SubtitlesPackTrackingId = "UA-XXXXXXXX-50";
		private const string FvcExperimentsTrackingId = "UA-XXXXXXXX-54";
		private const string FvcPackBannedKeysTrackingId = "UA-XXXXXXXX-8";
		private const string FvdPremiumPackTrackingId = "UA-XXXXXXXX-48";
		private const string FvdExperimentsTrackingId = "UA-XXXXXXXX-53";
		private const string FvdStatTrackingId = "UA-XXXXXXXX-2";
		private const string ProductUpdaterTrackingId = "UA-YYYYYYYY-5";
		private const string FacExperimentsTrackingId = "UA-XXXXXXXX-51";
		private const string GtExperimentsTrackingId = "UA-XXXXXXXX-58";
		/// <summary>
		/// Category names sent verbatim as the event category. Editing a value changes how hits are
		/// grouped in reports, not how they are routed.
		/// </summary>
		private const string Donate = "Donate";
		private const string NPS = "NPS";
		private const string CommonActivationWindow = "Common Activation Window";
		private const string MegaPack = "Mega Pack";
		private const string SpeedPack = "Speed Pack";
		private const string WebPack = "Web Pack";
		private const string SubtitlesPack = "Subtitles Pack";
		private const string LicenseServerStatusInaccessibility = "License Server Status Inaccessibility";
		private const string SalesPipeline = "Sales Pipeline";
		private const string CustomWatermark = "Custom Watermark";
		private const string ReactivateKey = "ReactivationKey";
		private const string ParsingErrors = "ParsingErrors";
		private const string Download = "Download";
		private const string PremiumConversion = "Premium Conversion";
		private const string RemoveBranding = "Remove Branding";
		private const string RemoveBrandingPopup = "Popup Remove Branding";
		private const string ToMp3 = "to MP3";
		private const string SuperSale = "Super Sale";
		private const string ToMp3Giraffe = "To MP3";
		private const string PushOffer = "Push offer";
		private const string DDL = "DDL";
		private const string Gift = "Gift_Web_Pack";
		private const string PacksBans = "FVC PacksBans";
		private const string Launch = "Launch";
		private const string InfinitePack = "Infinite Pack";
		private const string InAppAllPacksEnhanced = "InApp All Packs Enhanced";
		private const string LaunchFreeVersion = "Launch_free";
		private const string DownloadFreeVersion = "Download_free";
		private const string FvdOnlineServiceAndSoft = "FVD online service and soft";
		private const string FvdAdvancedCrossSell = "AdvancedCrossSell";
		private const string FvcPayabilityRate = "Payability Rate";
		private const string ExperimentService = "Experiment Service";
		private const string FvdSubscription = "FVD_subscription";
		private const string DonationRb = "DonationRB";
		private const string FvdRemoveBrandingPopup = "FVD Remove Branding Popup";
		private const string PreselectedCrossSellItems = "A/B_Preselected_Cross_Sell_Items";
		private const string NewOfferwall = "NewFormatOfferwall";
		private const string GiraffeTimer = "Giraffe Timer";
		private const string WeekAdvancedSubscription = "WeekAdvancedSubscription";
		private const string GTAdvancedSubscription = "GTAdvancedSubscription";
		private const string MegaPackButtonTimer = "MegaPackButtonTimer";
		private const string ActivationHypothesis = "ActivationHypothesis";
		private const string ForcedEditorWindow = "Forced Editor Window";
		private const string TopRightCornerLogo = "Top Right Corner Logo";
		private const string ReworkedSuperSpeedOneClick = "Reworked Super Speed One Click";
		private const string NewMegaPackAdvertisementOffer = "New Mega Pack Advertisement Offer";
		private const string HideScrollbarOnFirstLaunch = "Hide Scroll Bar On First Launch";
		private const string HalfVideo = "Half Video";

		/// <summary>
		/// POST tasks that have started but whose completion continuation has not yet removed them.
		/// Guarded by _locker, and waited on at shutdown.
		/// </summary>
		private readonly List<Task> _runningRequests = new List<Task>();
		/// <summary>
		/// Keys of hits already sent through SendGoogleAnalyticsEventOnce. It only grows; nothing
		/// in this class clears it.
		/// </summary>
		private readonly HashSet<string> _eventHashes = new HashSet<string>();
		/// <summary>
		/// Guards _runningRequests. HandleApplicationShutdown also holds it while waiting and while
		/// sending delayed events.
		/// </summary>
		private readonly object _locker = new object();
		/// <summary>
		/// Delayed events collected by Send. Whether they are sent is decided only in
		/// SendDelayedEvents, at shutdown.
		/// </summary>
		private readonly IList<IDelayedEvent> _delayedEvents = new List<IDelayedEvent>();

		/// <summary>
		/// The HttpClient is used for every post and is not disposed by this class. The client id
		/// is attached to every hit this instance sends.
		/// </summary>
		public GoogleAnalyticsSender(
			HttpClient httpClient,
			string clientId)
		{
			_httpClient = httpClient;
			_clientId = clientId;
			_numberFormatInfo = new NumberFormatInfo
			{
				NumberDecimalSeparator = "."
			};
		}

		/// <summary>
		/// Blocks for up to about twenty seconds: two waits of at most ten seconds each, around the
		/// sending of delayed events.
		/// </summary>
		public void HandleApplicationShutdown()
		{
			// Task.WaitAll throws an AggregateException if any awaited post faulted or was
			// canceled. Catching everything keeps a failed hit from interrupting application
			// shutdown.
			try
			{
				// Monitor locks are re-entrant for the same thread, so AddRunningRequest, reached
				// from SendDelayedEvents, does not block here. Completion continuations from other
				// threads wait on this lock and only prune the list after shutdown releases it.
				lock (_locker)
				{
					// ToArray takes a snapshot for WaitAll. The wait is on the POST tasks
					// themselves, not on their continuations, so finished requests end the wait
					// even though their continuations cannot yet remove them.
					Task.WaitAll(_runningRequests.ToArray(), TimeSpan.FromSeconds(10));
					// Runs after the first wait, so delayed hits are queued only once earlier
					// traffic has settled or the ten seconds have passed.
					SendDelayedEvents();
					// A second snapshot is needed because the delayed hits just posted were not in
					// the first array.
					Task.WaitAll(_runningRequests.ToArray(), TimeSpan.FromSeconds(10));
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// NeedToSend is read here, at shutdown, not when the event was registered. Only
		/// MegaPackAdvertisingShow produces a hit; other delayed types that report NeedToSend are
		/// passed over.
		/// </summary>
		private void SendDelayedEvents()
		{
			foreach (IDelayedEvent e in _delayedEvents.Where(e => e.NeedToSend))
			{
				// Each qualifying instance sends its own hit, with no deduplication. Two
				// registered MegaPackAdvertisingShow events that both need sending produce two
				// "show_banner" hits.
				if (e is MegaPackAdvertisingShow)
				{	
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, MegaPack, "show_banner");
				}
			}
		}

		/// <summary>
		/// Only records the event. Nothing is posted until SendDelayedEvents runs during shutdown.
		/// </summary>
		private void RegisterForSend(IDelayedEvent @event)
		{
			_delayedEvents.Add(@event);
		}

		/// <summary>
		/// Returns true when the event type is recognised and false for anything else. Callers can
		/// use the result to try other senders. The first matching case wins, and C# rejects a case
		/// already covered by an earlier one, so a derived event type must be listed above its
		/// base.
		/// </summary>
		public bool Send(IEvent @event)
		{
			switch (@event)
			{
				// Listed first, so any event implementing IDelayedEvent is deferred even if its
				// concrete type also matches a later case.
				case IDelayedEvent e:
					RegisterForSend(e);
					break;
				// The rating becomes the label as its ToString text.
				case FeedbackSentEvent e:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, NPS, "send_feedback", e.Rate.ToString());
					break;
				case FeedbackBannerClosedEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, NPS, "close_banner");
					break;
				case FeedbackBannerShownEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, NPS, "show_banner");
					break;
				case ShareWithFriendsBannerShownEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, NPS, "show_share_banner");
					break;
				case ShareWithFriendsSocialButtonClickEvent e:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, NPS, "click_share", e.SocialNetwork);
					break;
				case LicenseKeyActivatedInCommonActivationWindowEvent e:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, CommonActivationWindow, "activation", e.ApplicationShortName);
					break;
				case CommonActivationWindowClosedEvent e:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, CommonActivationWindow, "close_window", e.ApplicationShortName);
					break;
				case ToolbarActivateKeyButtonClickedEvent e:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, CommonActivationWindow, "show_window", e.ApplicationShortName);
					break;
				case GiraffeGoldPackShowFormEvent e:
					// Show-form events go through the Once path keyed by GetEventKey. Showing the
					// same form again in the same wizard session sends nothing, while a new
					// session id sends again.
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, SalesPipeline, "sale_gold", "show_gold_purchase_form_85%");
					break;
				case GiraffeGoldPackPayPalClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SalesPipeline, "sale_gold", "paypal_85%");
					break;
				case GiraffeGoldPackFastSpringClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SalesPipeline, "sale_gold", "card_85%");
					break;
				case GiraffeRemoveBrandingPackShowFormEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, RemoveBranding, "sale_remove_branding", "show_remove_purchase_form_85%");
					break;
				case GiraffeSubtitlesPackShowFormEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), SubtitlesPackTrackingId, SubtitlesPack, "sale_sub", "show_sub_purchase_form_85%");
					break;
				case GiraffeSubtitlesPackPayPalClickEvent _:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "sale_sub", "paypal_85%");
					break;
				case GiraffeSubtitlesPackFastSpringClickEvent _:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "sale_sub", "card_85%");
					break;
				case GiraffeSpeedPackShowFormEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SpeedPack, "sale_speed_pack", "show_speed_pack_purchase_form_45%");
					break;
				case GiraffeSpeedPackSaleEvent e:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SpeedPack, "sale_speed_pack", e.CodePaymentSystem);
					break;
				case WebPackShowOfferEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, WebPack, "show_purchase_form");
					break;
				case GiraffeWebPackShowFormEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, WebPack, "sale_web_pack", "show_web_pack_purchase_form");
					break;
				case WebPackPayPalClickEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, WebPack, "pay_selected", "paypal");
					break;
				case WebPackFastspringClickEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, WebPack, "pay_selected", "card");
					break;
				case SuperSalePackShowOfferEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, SuperSale, "show_purchase_form");
					break;
				case SuperSalePaymentButtonClickEvent e:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SuperSale, "pay_selected", e.PaymentSystem);
					break;
				case GiraffeWebPackPayPalClickEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, WebPack, "sale_web_pack", "paypal");
					break;
				case GiraffeWebPackFastspringClickEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, WebPack, "sale_web_pack", "card");
					break;
				case LicenseServerStatusInaccessibilityEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, LicenseServerStatusInaccessibility, "host_server_changed_v2");
					break;
				case GoldPackShowWizardFromMenuEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, SalesPipeline, "show_gold_purchase_form", "2_prices_help");
					break;
				case GoldPackShowWizardFromAdsEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, SalesPipeline, "show_gold_purchase_form", "2_prices_main_banner_install");
					break;
				case GoldPackShowWizardFromDvdEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, SalesPipeline, "show_gold_purchase_form", "2_prices_DVD");
					break;
				case GoldPackShowWizardFromConversionEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, SalesPipeline, "show_gold_purchase_form", "2_prices_conversion");
					break;
				case GoldPackShowWizardEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, SalesPipeline, "show_gold_purchase_form");
					break;
				case GoldPackShowWizardFromCustomWatermarkEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, CustomWatermark, "show_purchase_form");
					break;
				case CustomWatermarkShowBannerEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, CustomWatermark, "show_banner");
					break;
				case GoldPackFastSpringOneYearClickEvent e:
					// The same click hit is filed under "Custom Watermark" or "Sales Pipeline"
					// depending on the event's IsCustomWatermark flag.
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, GetCategoryForCustomWatermarkTaggedEvent(e), "gold_9_price_selected", "card");
					break;
				case GoldPackFastSpringUnlimitedClickEvent e:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, GetCategoryForCustomWatermarkTaggedEvent(e), "gold_19_price_selected", "card");
					break;
				case GoldPackPayPalOneYearClickEvent e:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, GetCategoryForCustomWatermarkTaggedEvent(e), "gold_9_price_selected", "paypal");
					break;
				case GoldPackPayPalUnlimitedClickEvent e:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, GetCategoryForCustomWatermarkTaggedEvent(e), "gold_19_price_selected", "paypal");
					break;
				case SubtitlesPackShowWizardFromMenuEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), SubtitlesPackTrackingId, SubtitlesPack, "show_purchase_form", "2_prices_help");
					break;
				case SubtitlesPackShowWizardFromAdsEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), SubtitlesPackTrackingId, SubtitlesPack, "show_purchase_form", "2_prices_install");
					break;
				case SubtitlesPackShowWizardFromEditorEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), SubtitlesPackTrackingId, SubtitlesPack, "show_purchase_form", "2_prices_editor");
					break;
				case SubtitlesPackShowWizardFromConversionEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), SubtitlesPackTrackingId, SubtitlesPack, "show_purchase_form", "2_prices_conversion");
					break;
				case SubtitlesPackShowWizardFromMainWindowEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), SubtitlesPackTrackingId, SubtitlesPack, "show_purchase_form", "2_prices_main_window");
					break;
				case SubtitlesPackShowWizardEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), SubtitlesPackTrackingId, SubtitlesPack, "show_purchase_form");
					break;
				case SubtitlesPackFastSpringOneYearClickEvent _:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "subtitles_9_price_selected", "card");
					break;
				case SubtitlesPackFastSpringUnlimitedClickEvent _:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "subtitles_19_price_selected", "card");
					break;
				case SubtitlesPackPayPalOneYearClickEvent _:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "subtitles_9_price_selected", "paypal");
					break;
				case SubtitlesPackPayPalUnlimitedClickEvent _:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "subtitles_19_price_selected", "paypal");
					break;
				case ReactivateKeyShowEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ReactivateKey, "show_button");
					break;
				case ReactivateKeySuccessEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ReactivateKey, "show_success");
					break;
				case ReactivateKeyFailedEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ReactivateKey, "show_fail");
					break;
				case YoutubeParsingSucceedEvent _:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, ParsingErrors, "YoutubeParsingSucceed");
					break;
				case YoutubeParsingFailedEvent e:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, ParsingErrors, "YoutubeParsingFailed", e.ErrorUrl);
					break;
				case MaxDownloadsCountAtSameTimeEvent e:
					// The count is sent as the label. The category depends on a configuration
					// toggle checked at send time.
					SendMaxDownloadsCountEvent(e.Count);
					break;
				case ShowGiftPopupFromTrayEvent _:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, Gift, "show_tray_popup");
					break;
				case RunFvcWithGiftEvent _:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, Gift, "click_tray_popup");
					break;
				case CloseGiftPopupByCrossEvent _:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, Gift, "close_tray_popup");
					break;
				case CustomProductUpdaterEvent e:
					// Category and action come from the event itself, so this case sends whatever
					// strings the caller supplied, under the product updater property.
					SendGoogleAnalyticsEvent(ProductUpdaterTrackingId, e.Category, e.Action);
					break;
				case ShowPushOfferEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, PushOffer, "show_offer");
					break;
				case ClickOnPushOfferEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, PushOffer, "click_offer");
					break;
				case CloseByCrossPushOfferEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, PushOffer, "close_offer");
					break;
				case DefaultCardPaymentLinkGeneratedEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, DDL, "default_link", "card");
					break;
				case DefaultPaypalPaymentLinkGeneratedEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, DDL, "default_link", "paypal");
					break;
				case GiftPopupWindowShownEvent _:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, Gift, "show_success_activation");
					break;
				case ExperimentGiftOnFirstStartEvent e:
					// The experiment variant is used as the action rather than the label.
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, Gift, e.Variant);
					break;
				case GetFreeKeyButtonPressedEvent e:
					SendGoogleAnalyticsEvent(FvcPackBannedKeysTrackingId, PacksBans, "Get Free Key Button Pressed", e.Key);
					break;
				case FvdApplicationLaunchEvent e:
					// The only hit in this class built with custom dimensions and session control.
					SendApplicationLaunchEvent(e);
					break;
				case InfinitePackFastSpringOneYearClickEvent _:
					SendGoogleAnalyticsEvent(FacExperimentsTrackingId, InfinitePack, "pay_selected_one_year", "FS");
					break;
				case InfinitePackFastSpringUnlimitedClickEvent _:
					SendGoogleAnalyticsEvent(FacExperimentsTrackingId, InfinitePack, "pay_selected_unlimited", "FS");
					break;
				case InfinitePackPayPalOneYearClickEvent e:
					// The action comes from the event, unlike the fixed actions of the FastSpring
					// cases just above.
					SendGoogleAnalyticsEvent(FacExperimentsTrackingId, InfinitePack, e.Action, "PP");
					break;
				case InfinitePackPayPalUnlimitedClickEvent e:
					SendGoogleAnalyticsEvent(FacExperimentsTrackingId, InfinitePack, e.Action, "PP");
					break;
				case InfinitePackShowBarrierEvent _:
					SendGoogleAnalyticsEvent(FacExperimentsTrackingId, InfinitePack, "show_banner");
					break;
				case InfinitePackPurchaseFormShowEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), FacExperimentsTrackingId, InfinitePack, "show_purchase_form");
					break;
				case MegaPackPayPalOneYearClickEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, MegaPack, "pay_selected_one_year", "paypal");
					break;
				case MegaPackPayPalUnlimitedClickEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, MegaPack, "pay_selected_unlimited", "paypal");
					break;
				case MegaPackFastSpringOneYearClickEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, MegaPack, "pay_selected_one_year", "card");
					break;
				case MegaPackFastSpringUnlimitedClickEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, MegaPack, "pay_selected_unlimited", "card");
					break;
				case MegaPackShowWizardEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, MegaPack, "show_purchase_form");
					break;
				case MegaPackShowWizardFromMenuEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, MegaPack, "show_purchase_form", "help");
					break;
				case MegaPackShowWizardFromAdsEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, MegaPack, "show_purchase_form", "main_window");
					break;
				case RemoveBrandingPackShowWizardFromMenuEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, RemoveBranding, "clicked_help_remove_branding");
					break;
				case RemoveBrandingPackShowWizardFromOutputProperties e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, RemoveBranding, "clicked_output_remove_branding");
					break;
				case RemoveBrandingPackShowPurchaseFormEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, RemoveBranding, "show_purchase_form", "2_prices");
					break;
				case RemoveBrandingFastSpringOneYearClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, "9_price_selected", "card");
					break;
				case RemoveBrandingPayPalOneYearClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, "9_price_selected", "paypal");
					break;
				case RemoveBrandingFastSpringUnlimitedClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, "19_price_selected", "card");
					break;
				case RemoveBrandingPayPalUnlimitedClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, "19_price_selected", "paypal");
					break;
				case GiraffeRemoveBrandingFastSpringClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, "sale_remove_branding", "card_85%");
					break;
				case GiraffeRemoveBrandingPayPalClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, "sale_remove_branding", "paypal_85%");
					break;
				case Mp3PackFastSpringOneYearClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3, "mp3_9_price_selected", "card");
					break;
				case Mp3PackFastSpringUnlimitedClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3, "mp3_19_price_selected", "card");
					break;
				case Mp3PackPayPalOneYearClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3, "mp3_9_price_selected", "paypal");
					break;
				case Mp3PackPayPalUnlimitedClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3, "mp3_19_price_selected", "paypal");
					break;
				case GiraffeMp3PackShowFormEvent e:
					SendGoogleAnalyticsEventOnce(GetEventKey(e), GoldPackSalesPipelineTrackingId, ToMp3Giraffe, "sale_mp3", "show_mp3_purchase_form_85%");
					break;
				case GiraffeMp3PackPayPalClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3Giraffe, "sale_mp3", "paypal_85%");
					break;
				case GiraffeMp3PackFastSpringClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3Giraffe, "sale_mp3", "card_85%");
					break;
				case FreeFvdForWebDownloaderApplicationLaunchEvent _:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdOnlineServiceAndSoft, "soft_launch");
					break;
				case FreeFvdForWebDownloaderApplicationCloseEvent _:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdOnlineServiceAndSoft, "soft_close");
					break;
				case FreeFvdForWebDownloaderDownloadCompleteEvent _:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdOnlineServiceAndSoft, "video_download");
					break;
				case PasteUrlEvent _:
					// When FreeFvdForWebDownloaderConfigToggle is off, nothing is sent, yet the
					// event still counts as handled.
					if (!Configuration.IsEnabled<FreeFvdForWebDownloaderConfigToggle>())
					{
						return true;
					}
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdOnlineServiceAndSoft, "video_export");
					break;
				case ExitOfferOpened e:
					// Category and tracking id both depend on the application. An App other than
					// Fvc or Fvd throws NotSupportedException out of Send.
					SendGoogleAnalyticsEventForExitOffer(e.Application, GetExitOfferGaCategory(e.Application), "exit_popup_show");
					break;
				case ExitOfferFastSpringUnlimitedClickEvent e:
					SendGoogleAnalyticsEventForExitOffer(e.Application, GetExitOfferGaCategory(e.Application), "exit_popup_clicked_card");
					break;
				case ExitOfferPayPalUnlimitedClickEvent e:
					SendGoogleAnalyticsEventForExitOffer(e.Application, GetExitOfferGaCategory(e.Application), "exit_popup_clicked_paypal");
					break;
				case ExitOfferClosed e:
					SendGoogleAnalyticsEventForExitOffer(e.Application, GetExitOfferGaCategory(e.Application), "exit_popup_closed");
					break;
				case ShowPremiumConversionPurchaseFormEvent e:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, PremiumConversion, "show_purchase_form", e.PremiumFormat);
					break;
				case WarmupFinishedEvent e:
					// Loading time is turned into the label through ToString.
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, InAppAllPacksEnhanced, "inapp_warmup_finished", e.LoadingTimeInSeconds.ToString());
					break;
				case InternetExplorerVersionEvent e:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, InAppAllPacksEnhanced, "internet_explorer_version", e.Version.Major.ToString());
					break;
				case StartLoadingEvent e:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, InAppAllPacksEnhanced, "inapp_window_open_start", e.PackName);
					break;
				case SuccessLoadingEvent e:
					// The label joins loading time and pack name with an underscore: 3 and "Mega"
					// give "3_Mega".
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, InAppAllPacksEnhanced, "inapp_window_open_success", $"{e.LoadingTimeInSeconds}_{e.PackName}");
					break;
				case FailureLoadingEvent e:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, InAppAllPacksEnhanced, "inapp_window_open_fail", e.PackName);
					break;
				case FvdClickPayOnPaymentButtonEvent e:
					// Pack name, payment system and payment type are packed into one label so a
					// single event carries the whole payment choice.
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, FvdSubscription, "click", $"fvd_pay_selected_{e.PackName}_{e.PaySystem}_{e.PaymentType}");
					break;
				case FvdShowOfferEvent _:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, FvdSubscription, "show_purchase_form", "3_prices");
					break;
				case FvdShowRemoveBrandingOfferEvent _:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, FvdSubscription, "show_purchase_form", "3_prices_remove_branding");
					break;
				case FvdShowDiscountOfferEvent e:
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, FvdSubscription, "show_giraffe", $"{e.PackName}_{e.Price}");
					break;
				case FvdClickDiscountPayOnPaymentButtonEvent e:
					// Here the action also varies by pack, as "sale_" plus the pack name.
					SendGoogleAnalyticsEvent(FvdPremiumPackTrackingId, FvdSubscription, $"sale_{e.PackName}", $"fvd_pay_selected_{e.PackName}_{e.PaySystem}");
					break;
				case PayabilityRateDeterminationEvent e:
					// The action embeds the lowercased status, and the elapsed time is truncated
					// to whole seconds: 12.9 seconds gives the label "12".
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, FvcPayabilityRate, $"determination_{e.Status.ToLowerInvariant()}", ((int)e.Elapsed.TotalSeconds).ToString());
					break;
				case RemoteExperimentDeterminationEvent e:
					// The determination status is used directly as the action, and elapsed time is
					// truncated to whole seconds, as above.
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, ExperimentService, e.DeterminationStatus, ((int)e.TimerElapsed.TotalSeconds).ToString());
					break;
				case ShowRemoveBrandingPopupEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBrandingPopup, "popup_show_ver2");
					break;
				case CloseRemoveBrandingPopupEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBrandingPopup, "popup_ver2_closed");
					break;
				case ClickRemoveBrandingOnRemoveBrandingPopupEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBrandingPopup, "popup_ver2_clicked_remove_branding");
					break;
				case ClickContinueOnRemoveBrandingPopupEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBrandingPopup, "popup_ver2_clicked_continue");
					break;
				case UnblockMp3PopupShowEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3, "show_mp3_popup");
					break;
				case UnblockMp3PopupGetGoldPackClickEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3, "clicked_get_gold_mp3_popup");
					break;
				case UnblockMp3PopupCloseEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, ToMp3, "closed_mp3_popup");
					break;
				case WebPackPopupShowEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, WebPack, "show_banner");
					break;
				case RemoveBrandingOutputConvertClickedEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, "clicked_output_convert");
					break;
				case RemoveBrandingOutputFormShownEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, RemoveBranding, "show_output_form");
					break;
				case GoldPackBannerShowEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SalesPipeline, "show_banner");
					break;
				case GoldPackBannerInstallClickedEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, SalesPipeline, "clicked_install");
					break;
				case SubtitlesPackBannerShowEvent _:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "show_banner");
					break;
				case SubtitlesPackBannerInstallClickedEvent _:
					SendGoogleAnalyticsEvent(SubtitlesPackTrackingId, SubtitlesPack, "clicked_install");
					break;
				case DonateClickedEvent _:
					SendGoogleAnalyticsEvent(GoldPackSalesPipelineTrackingId, Donate, "donate_clicked");
					break;
				case FvdFirstOpenEvent e:
					// The split-test group name is the label, so hits can be compared by group.
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdAdvancedCrossSell, "first_open_fvd", e.Group.GroupName);
					break;
				case AdvancedCrossSaleSplitTestFvdShowOfferEvent e:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdAdvancedCrossSell, "show_offer", $"{e.PackName}_{e.SplitTestGroup.GroupName}");
					break;
				case AdvancedCrossSaleSplitTestFvdShowDiscountOfferEvent e:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdAdvancedCrossSell, "show_giraffe", $"{e.PackName}_{e.SplitTestGroup}");
					break;
				case AdvancedCrossSaleSplitTestFvdClickDiscountPayOnPaymentButtonEvent e:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdAdvancedCrossSell, "pay_selected_giraffe", $"{e.PackName}_{e.PaySystem}_{e.SplitTestGroup}");
					break;
				case AdvancedCrossSaleSplitTestFvdClickPayOnPaymentButtonEvent e:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdAdvancedCrossSell, "pay_selected", $"{e.PaymentType}_{e.PaySystem}_{e.PackName}_{e.SplitTestGroup.GroupName}");
					break;
				case FvdRemoveBrandingAttentionPopupShowEvent _:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdRemoveBrandingPopup, "show_notification_popup");
					break;
				case FvdRemoveBrandingAttentionPopupDownloadWithoutLogoClickEvent _:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdRemoveBrandingPopup, "click_download_without_logo");
					break;
				case FvdRemoveBrandingAttentionPopupContinueWithLogoClickEvent _:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdRemoveBrandingPopup, "click_download_with_logo");
					break;
				case FvdRemoveBrandingAttentionPopupPaySelectedEvent e:
					SendGoogleAnalyticsEvent(FvdExperimentsTrackingId, FvdRemoveBrandingPopup, "pay_selected_notification_popup", $"{e.PaymentInformation}_{e.PaymentSystem}");
					break;
				case ShowOfferEvent e:
					// The bare pack name is the label; other details of the offer are not sent.
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, GTAdvancedSubscription, "show_offer", $"{e.PackName}");
					break;
				case ShowDiscountOfferEvent e:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, GTAdvancedSubscription, "show_giraffe", $"{e.PackName}");
					break;
				case PaySelectedEvent e:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, GTAdvancedSubscription, "pay_selected", $"{e.PackName}_{e.PaymentSystem}_{e.OfferType}");
					break;
				case PaySelectedDiscountEvent e:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, GTAdvancedSubscription, "pay_selected_giraffe", $"{e.PackName}_{e.PaymentSystem}");
					break;
				case ShowWindow _:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, ActivationHypothesis, "show_window");
					break;
				case CloseButtonClicked _:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, ActivationHypothesis, "close_window");
					break;
				case GetStartedButtonClicked _:
					SendGoogleAnalyticsEvent(FvcExperimentsTrackingId, ActivationHypothesis, "click_get_start");
					break;
				// These cases use nested event types; the qualified names tell apart same-named
				// events such as ShowWindow and CloseButtonClicked, which belong to different
				// experiments.
				case HidePresetsWindow.FirstStartEvent e:
					SendGoogleAnalyticsEvent(GtExperimentsTrackingId, "HidePresetsWindow", "first_open_fvc", e.Group.GroupName);
					break;
				case HidePresetsWindow.CancelConvert e:
					SendGoogleAnalyticsEvent(GtExperimentsTrackingId, "HidePresetsWindow", "cancel_convert", e.Group.GroupName);
					break;
				case HidePresetsWindow.CloseButtonClicked _:
					SendGoogleAnalyticsEvent(GtExperimentsTrackingId, "HidePresetsWindow", "close_window");
					break;
				case HidePresetsWindow.ButtonClick _:
					SendGoogleAnalyticsEvent(GtExperimentsTrackingId, "HidePresetsWindow", "click_on_button");
					break;
				case GTChoosingFormatPopup.FirstStartEvent e:
					SendGoogleAnalyticsEvent(GtExperimentsTrackingId, "GTChoosingFormatPopup", "first_open_fvc", e.Group.GroupName);
					break;
				case GTChoosingFormatPopup.ShowWindow _:
					SendGoogleAnalyticsEvent(GtExperimentsTrackingId, "GTChoosingFormatPopup", "show_window");
					break;
				case GTChoosingFormatPopup.CloseButtonClicked _:
					SendGoogleAnalyticsEvent(GtExperimentsTrackingId, "GTChoosingFormatPopup", "close_window");
					break;
				case GTChoosingFormatPopup.ButtonClick _:
					SendGoogleAnalyticsEvent(GtExperimentsTrackingId, "GTChoosingFormatPopup", "click_on_button");
					break;
				case GTDragAndDropPopup.FirstStartEvent e:
					SendGoogleAnalyticsEvent(GtExperimentsTrackingId, "DragAndDropPopup", "first_open_fvc", e.Group.GroupName);
					break;
				case GTDragAndDropPopup.ButtonClick _:
					SendGoogleAnalyticsEvent(GtExperimentsTrackingId, "DragAndDropPopup", "click_on_button");
					break;
				case GTDragAndDropPopup.ShowWindow _:
					SendGoogleAnalyticsEvent(GtExperimentsTrackingId, "DragAndDropPopup", "show_window");
					break;
				case GTDragAndDropPopup.CloseButtonClicked _:
					SendGoogleAnalyticsEvent(GtExperimentsTrackingId, "DragAndDropPopup", "close_window");
					break;
				// Unrecognised events send nothing and report false.
				default:
					return false;
			}

			return true;
		}

		/// <summary>
		/// Fvc and Fvd share one category; the application only changes the tracking id, chosen in
		/// SendGoogleAnalyticsEventForExitOffer.
		/// </summary>
		private string GetExitOfferGaCategory(App app)
		{
			switch (app)
			{
				case App.Fvc:
				case App.Fvd:
					return "Exit Popup";
				default:
					// Throws instead of falling back, so a new App value fails loudly in Send
					// instead of being filed under a wrong category.
					throw new NotSupportedException($"Unknown application {app}");
			}
		}

		/// <summary>
		/// Chooses the property by application: Fvc goes to the gold-pack pipeline id and Fvd to
		/// the premium-pack id. The category is passed in by the caller.
		/// </summary>
		private void SendGoogleAnalyticsEventForExitOffer(App app, string category, string action, string label = null)
		{
			string trackingId;
			switch (app)
			{
				case App.Fvc:
					trackingId = GoldPackSalesPipelineTrackingId;
					break;
				case App.Fvd:
					trackingId = FvdPremiumPackTrackingId;
					break;
				default:
					// Mirrors GetExitOfferGaCategory, so both methods accept the same set of
					// applications.
					throw new NotSupportedException($"Unknown application {app}");
			}
			SendGoogleAnalyticsEvent(trackingId, category, action, label);
		}

		/// <summary>
		/// The count is sent as the label. Free builds, detected by the toggle, report under
		/// "Download_free" instead of "Download".
		/// </summary>
		private void SendMaxDownloadsCountEvent(int count)
		{
			var category = Configuration.IsEnabled<FreeFvdConfigToggle>() ? DownloadFreeVersion : Download;
			SendGoogleAnalyticsEvent(FvdStatTrackingId, category, "download", count.ToString());
		}

		/// <summary>
		/// Sends a launch hit marked as a session start. Its two custom dimensions carry the short
		/// app name first and the app version second.
		/// </summary>
		private void SendApplicationLaunchEvent(FvdApplicationLaunchEvent fvdApplicationLaunchEvent)
		{
			var category = Configuration.IsEnabled<FreeFvdConfigToggle>() ? LaunchFreeVersion : Launch;
			// The nested collection initializer appends both values to the list created in the
			// constructor; it does not replace that list.
			GoogleAnalyticsEventInfo info =
				new GoogleAnalyticsEventInfo(FvdStatTrackingId, category, "Start")
				{
					CustomDimensions =
					{
						fvdApplicationLaunchEvent.ShortAppName,
						fvdApplicationLaunchEvent.AppVersion
					},
					SessionControl = SessionControl.Start
				};
			SendGoogleAnalyticsEvent(info);
		}

		/// <summary>
		/// True gives the "Custom Watermark" category; false gives "Sales Pipeline".
		/// </summary>
		private string GetCategoryForCustomWatermarkTaggedEvent(CustomWatermarkTaggedEvent @event)
		{
			return @event.IsCustomWatermark ? CustomWatermark : SalesPipeline;
		}

		/// <summary>
		/// Concatenates the event type's full name with its wizard session id, with no separator.
		/// For a type named N.T in session 7 the key is "N.T7", so the same session shown through
		/// another event type gets a separate key.
		/// </summary>
		private string GetEventKey(IWizardSessionId @event)
		{
			return @event.GetType().FullName + @event.WizardSessionId;
		}

		/// <summary>
		/// Skips the hit if the key was already sent. Otherwise it sends, then records the key.
		/// </summary>
		private void SendGoogleAnalyticsEventOnce(string eventKey, string trackingId, string category, string action, string label = null)
		{
			if (_eventHashes.Contains(eventKey))
				return;
			SendGoogleAnalyticsEvent(trackingId, category, action, label);
			// Recorded only after SendGoogleAnalyticsEvent returns, so if that call throws, the
			// key stays unrecorded and a later call tries again.
			_eventHashes.Add(eventKey);
		}

		/// <summary>
		/// Builds the form body, starts the POST, and tracks the task until it completes. It
		/// returns as soon as the request is started; errors from the request itself surface only
		/// through the task.
		/// </summary>
		private void SendGoogleAnalyticsEvent(GoogleAnalyticsEventInfo analyticsEventInfo)
		{
			// None becomes null, which passes no session value to the builder. Start becomes
			// "start".
			string sessionControl = analyticsEventInfo.SessionControl != SessionControl.None
				? analyticsEventInfo.SessionControl.ToString().ToLower()
				: null;

			var formUrlEncodedContent = Build.HttpContentForGoogleAnalytics
				.WithTrackingId(analyticsEventInfo.TrackingId)
				.WithClientId(_clientId)
				.WithCategory(analyticsEventInfo.Category)
				.WithAction(analyticsEventInfo.Action)
				.WithLabel(analyticsEventInfo.Label)
				.WithCustomDimensions(analyticsEventInfo.CustomDimensions)
				.WithSessionControl(sessionControl);

			// The builder result is converted to FormUrlEncodedContent for posting. The request is
			// not awaited, so Send returns without waiting for the network.
			var runningRequestTask = _httpClient.PostAsync(GoogleAnalyticsApiUrl, (FormUrlEncodedContent)formUrlEncodedContent);
			// The task is added before the continuation is attached, so removal can never run
			// ahead of the add and leave a finished task stuck in the list.
			AddRunningRequest(runningRequestTask);

			// Runs whatever the outcome, so faulted and canceled posts are removed from the list
			// too.
			runningRequestTask.ContinueWith(task =>
			{
				// Only a completed task has a response to dispose. Faulted or canceled tasks have
				// no Result, and reading it would throw.
				if (task.Status == TaskStatus.RanToCompletion)
				{
					task.Result.Dispose();
				}
				// Uses the captured task rather than the continuation's parameter; both refer to
				// the same task.
				RemoveRunningRequest(runningRequestTask);
			});
		}

		/// <summary>
		/// Convenience overload for plain hits: no custom dimensions and no session control.
		/// </summary>
		private void SendGoogleAnalyticsEvent(string trackingId, string category, string action, string label = null)
		{
			SendGoogleAnalyticsEvent(new GoogleAnalyticsEventInfo(trackingId, category, action, label));
		}

		/// <summary>
		/// Takes _locker because posts can start on any thread that calls Send.
		/// </summary>
		private void AddRunningRequest(Task task)
		{
			lock (_locker)
			{
				_runningRequests.Add(task);
			}
		}

		/// <summary>
		/// Called from completion continuations, which may run on thread-pool threads, so it locks
		/// like AddRunningRequest.
		/// </summary>
		private void RemoveRunningRequest(Task task)
		{
			lock (_locker)
			{
				// Removing a task that is not in the list does nothing.
				if (_runningRequests.Contains(task))
				{
					_runningRequests.Remove(task);
				}
			}
		}
	}
}
