/*
 * Tests RemotePaymentExperimentProvider against an HTTP handler whose requests are read back. The
 * tests check which answers count as an experiment, that query values are escaped, and that each
 * call's experiment header goes only with that call. Production reads a registry key the tests
 * never write, and the expected request URLs use the production host.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web;
using Common.Tools;
using Monetization.Payments.PaymentExperiment;
using Xunit;

namespace Dravoto.Tests.Payments
{
	public class RemotePaymentExperimentProviderTests
	{
		private static readonly IEnvironmentProvider Production = new EnvironmentProvider(new Regedit(Hive.CurrentUser, @"Software\DravotoTests\None"));

		/// <summary>
		/// A 301 or 302 with the X-Experiment header gives the header value as the key and Location
		/// as the redirect. A redirect without the header, or a 200 with it, gives empty strings.
		/// </summary>
		[Theory]
		[InlineData(HttpStatusCode.MovedPermanently, "B", "B", "https://store.example/b")]
		[InlineData(HttpStatusCode.Redirect, "B", "B", "https://store.example/b")]
		[InlineData(HttpStatusCode.Redirect, null, "", "")]
		[InlineData(HttpStatusCode.OK, "B", "", "")]
		public void OnlyARedirectCarryingTheExperimentHeaderGivesAnExperiment(HttpStatusCode status, string experimentHeader, string expectedKey, string expectedUri)
		{
			var handler = new RecordingHandler(request =>
			{
				var answer = new HttpResponseMessage(status);
				answer.Headers.Location = new Uri("https://store.example/b");
				if (experimentHeader != null)
				{
					answer.Headers.Add("X-Experiment", experimentHeader);
				}
				return answer;
			});
			var provider = new RemotePaymentExperimentProvider(Production, new HttpClient(handler));

			var experiment = provider.ProvideExperiment("megapack", "card", 9.99, "DE", "user-1", null);

			Assert.Equal(expectedKey, experiment.ExperimentKey);
			Assert.Equal(expectedUri, experiment.RedirectUri);
			// The query is expected in the order product, button, price, country, referrer,
			// whatever the answer.
			Assert.Equal("https://direct.shop.example/payment?productName=megapack&paymentButton=card&price=9.99&country=DE&referrer=user-1",
				handler.Requests.Single().Request.RequestUri.AbsoluteUri);
		}

		[Fact]
		public void QueryValuesReachTheServiceWhole()
		{
			var handler = new RecordingHandler();
			// A space and the characters &, = and # must come through unchanged, so each value has
			// to be escaped as a whole.
			new RemotePaymentExperimentProvider(Production, new HttpClient(handler)).ProvideExperiment("mega pack", "card", 9.99, "DE", "a&b=c#d", null);

			var query = HttpUtility.ParseQueryString(handler.Requests.Single().Request.RequestUri.Query);
			Assert.Equal("mega pack", query["productName"]);
			Assert.Equal("a&b=c#d", query["referrer"]);
		}

		[Fact]
		public void EachCallSendsOnlyItsOwnExperimentHeader()
		{
			var handler = new RecordingHandler(request => new HttpResponseMessage(HttpStatusCode.OK));
			var provider = new RemotePaymentExperimentProvider(Production, new HttpClient(handler));

			provider.ProvideExperiment("megapack", "card", 9.99, "DE", "r", "A");
			provider.ProvideExperiment("megapack", "card", 9.99, "DE", "r", "B");
			// The B call must not repeat A, and an empty argument is expected to send no header at
			// all.
			provider.ProvideExperiment("megapack", "card", 9.99, "DE", "r", "");

			Assert.Equal(new[] { "A" }, handler.Requests[0].Request.Headers.GetValues("X-Experiment"));
			Assert.Equal(new[] { "B" }, handler.Requests[1].Request.Headers.GetValues("X-Experiment"));
			Assert.False(handler.Requests[2].Request.Headers.Contains("X-Experiment"));
		}
	}
}
