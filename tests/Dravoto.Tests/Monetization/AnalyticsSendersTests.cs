/*
 * Builds one Analytics hub whose only sender is the Google sender, posting through an HTTP handler
 * whose requests are read back. A pack sender is wired with several offer and discount-offer
 * senders, four events are fired, and the hits posted by shutdown are checked by category, action
 * and label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Analytics;
using Analytics.Google;
using Monetization.Payments;
using Monetization.Services.AnalyticsSenders;
using Xunit;

namespace Dravoto.Tests.Monetization
{
	public class AnalyticsSendersTests
	{
		[Fact]
		public void PackSenderHandsEachEventToEverySenderOfItsListAndTheGoogleSenderPostsTheGtEvents()
		{
			var google = new RecordingHandler();
			var hub = new global::Analytics.Analytics(false, new List<IAnalyticsSender> { new GoogleAnalyticsSender(new HttpClient(google), "client-1") });
			var gt = new AdvancedSubscriptionAnalyticsSender(hub);
			// gt appears twice in the offer list and once in the discount list. The six expected
			// hits are two per offer event and one per discount event, all in gt's category, so
			// the two timer senders add no hits for these calls.
			var sender = PackAnalyticsSender.Create()
				.WithOfferAnalyticsSender(gt).WithOfferAnalyticsSender(new MegaPackButtonTimerAnalyticsSender(hub)).WithOfferAnalyticsSender(gt)
				.WithDiscountOfferAnalyticsSender(gt).WithDiscountOfferAnalyticsSender(new GiraffeTimerAnalyticsSender(hub));
			// The KingLevel pack, the short subscription type and the paypal button combine into
			// the label KingLevel_paypal_subscription_month expected below.
			var offer = new Offer(11, Products.GoldPackOneMonthSubscriptionPromotion, PackType.KingLevel, OfferType.SubscriptionShortPeriod, Currency.Usd, null);

			sender.SendShowOfferEvent("GoldPack");
			sender.SendPaySelectedEvent(offer, "paypal");
			sender.SendShowDiscountOfferEvent("GoldPack");
			sender.SendPaySelectedDiscountEvent(offer, "card");
			// The requests are read only after shutdown, and the assertions expect every hit to
			// have been posted by then.
			hub.HandleApplicationShutdown();

			// Each body is form-encoded, so splitting on & and then on =, and unescaping each
			// value, gives a field map with keys such as ec, ea and el.
			var hits = google.Requests.Select(r => r.Body.Split('&').Select(p => p.Split('='))
				.ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1]))).ToArray();
			Assert.All(hits, h => Assert.Equal("GTAdvancedSubscription", h["ec"]));
			// The hits are posted concurrently, so they are compared in sorted order.
			Assert.Equal(new[]
			{
				"pay_selected KingLevel_paypal_subscription_month", "pay_selected KingLevel_paypal_subscription_month",
				"pay_selected_giraffe KingLevel_card", "show_giraffe GoldPack", "show_offer GoldPack", "show_offer GoldPack"
			}, hits.Select(h => h["ea"] + " " + h["el"]).OrderBy(h => h, StringComparer.Ordinal));
		}
	}
}
