/*
 * Tests the card and PayPal payments of RemotePaymentFactory, with one HTTP handler serving both
 * the experiment service and the PayPal link service. The class records analytics events and
 * reports euro as currency. Before and after each test it clears a local machine registry value
 * named by UrlEnd and removes emptied parent keys. Events are expected only when a payment falls
 * back to its default link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using Analytics;
using Analytics.Events.FVC;
using Common.Tools;
using Microsoft.Win32;
using Monetization.Payments;
using Monetization.Payments.PaymentExperiment;
using Xunit;

namespace Dravoto.Tests.Payments
{
	public class RemotePaymentFactoryTests : IAnalytics, IOfferCurrencyProvider, IDisposable
	{
		private const string CardExperimentsKey = @"Software\Dravoto\DravotoVideoConverter\Payments\Card";
		private const string UrlEnd = "dravoto-tests-megapack";
		private static readonly Guid UserGuid = new Guid("11111111-2222-3333-4444-555555555555");
		private readonly List<IEvent> _events = new List<IEvent>();

		/// <summary>
		/// xUnit creates a new instance for each test, so calling Dispose here clears registry
		/// values left by an earlier run.
		/// </summary>
		public RemotePaymentFactoryTests()
		{
			Dispose();
		}

		void IAnalytics.HandleEvent(IEvent @event) => _events.Add(@event);

		Currency IOfferCurrencyProvider.GetCurrency() => Currency.Euro;

		public void Dispose()
		{
			// The key is opened writable so the value can be deleted; false keeps a missing value
			// from throwing.
			using (var key = Registry.LocalMachine.OpenSubKey(CardExperimentsKey, true))
			{
				key?.DeleteValue(UrlEnd, false);
			}
			// Walks up from Card, deleting each key that has no values or subkeys and stopping at
			// the first missing or non-empty key. For example, Card goes first, then Payments if
			// it is now empty; Software itself is never deleted.
			for (var path = CardExperimentsKey; path != "Software"; path = path.Substring(0, path.LastIndexOf('\\')))
			{
				using (var key = Registry.LocalMachine.OpenSubKey(path))
				{
					if (key == null || key.ValueCount + key.SubKeyCount > 0)
					{
						return;
					}
				}
				Registry.LocalMachine.DeleteSubKey(path);
			}
		}

		private RemotePaymentFactory CreateFactory(RecordingHandler handler)
		{
			var environmentProvider = new EnvironmentProvider(new Regedit(Hive.CurrentUser, @"Software\DravotoTests\None"));
			var httpClient = new HttpClient(handler);
			// The experiment provider and the factory share httpClient, so every request lands in
			// the same handler in call order.
			return new RemotePaymentFactory("megapack-paypal", UrlEnd, 9.99, UserGuid, "de-DE", "DE",
				new RemotePaymentExperimentProvider(environmentProvider, httpClient), null, environmentProvider, this, null, this, httpClient);
		}

		[Fact]
		public void CardPaymentFollowsTheRemoteExperimentAndKeepsItsKey()
		{
			var handler = new RecordingHandler(request =>
			{
				var answer = new HttpResponseMessage(HttpStatusCode.Redirect);
				answer.Headers.Location = new Uri("https://store.example/experiment-b");
				answer.Headers.Add("X-Experiment", "B");
				return answer;
			});
			var factory = CreateFactory(handler);

			// The first call sends no experiment header. The second is expected to send B, the key
			// from the first answer, so the factory keeps it between calls.
			Assert.Equal("https://store.example/experiment-b", factory.GetCardWebPayment().GenerateLink());
			factory.GetCardWebPayment().GenerateLink();

			Assert.False(handler.Requests[0].Request.Headers.Contains("X-Experiment"));
			Assert.Equal(new[] { "B" }, handler.Requests[1].Request.Headers.GetValues("X-Experiment"));
			Assert.Empty(_events);
		}

		[Fact]
		public void CardPaymentWithoutExperimentOpensTheStoreLink()
		{
			var factory = CreateFactory(new RecordingHandler(request => new HttpResponseMessage(HttpStatusCode.OK)));

			var link = factory.GetCardWebPayment().GenerateLink();

			// A 200 answer means no experiment, so the store link is expected. The price 9.99
			// becomes total 999, and euro adds total_eur and currency=EUR.
			Assert.Equal("https://sites.fastspring.com/obsania/product/" + UrlEnd + "?tags=total%3d999%2ctotal_eur%3d999&referrer=" + UserGuid + "&currency=EUR", link);
			Assert.IsType<DefaultCardPaymentLinkGeneratedEvent>(_events.Single());
		}

		[Fact]
		public void PayPalPaymentTakesTheLinkTheServiceSupplies()
		{
			var handler = new RecordingHandler(request => new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("https://paypal.example/pay?token=1") });
			var payment = CreateFactory(handler).GetPayPalPayment();
			var session = Guid.NewGuid();
			// The session Guid set here is expected as paymentSessionId in the request.
			payment.SetPaymentSessionGuid(session);

			Assert.Equal("https://paypal.example/pay?token=1", payment.GenerateLink());
			Assert.Equal("https://direct.shop.example/paypal?productId=megapack-paypal&price=9.99&currency=EUR&culture=de-DE&paymentSessionId=" + session + "&discount=0",
				handler.Requests.Single().Request.RequestUri.AbsoluteUri);
			Assert.Empty(_events);
		}

		/// <summary>
		/// Either a failed status or an empty body makes the payment fall back to the default
		/// PayPal link and log one event.
		/// </summary>
		[Theory]
		[InlineData(HttpStatusCode.InternalServerError, "https://paypal.example/pay")]
		[InlineData(HttpStatusCode.OK, "")]
		public void PayPalPaymentFallsBackToTheDefaultLink(HttpStatusCode status, string body)
		{
			var payment = CreateFactory(new RecordingHandler(request => new HttpResponseMessage(status) { Content = new StringContent(body) })).GetPayPalPayment();

			Assert.StartsWith("https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business=megapack%40team.shop.example", payment.GenerateLink());
			Assert.IsType<DefaultPaypalPaymentLinkGeneratedEvent>(_events.Single());
		}
	}
}
