/*
 * Tests how installer URLs are found. The test class serves as environment, HTTP client and
 * segment provider for UrlDistributionOnlineInstallerUrlProvider, records each requested URL and
 * answers with fixed JSON. It also checks how Ini parses releases text and how it handles a file
 * that does not exist.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Common.Tools;
using Common.Tools.Web;
using ProductUpdater.Services;
using Xunit;

namespace Dravoto.Tests.ProductUpdater
{
	public class InstallerUrlTests : IEnvironmentProvider, IHttpClient, ISegmentProvider
	{
		private readonly List<string> _requests = new List<string>();
		/// <summary>
		/// Each theory case sets the segment name the provider will read.
		/// </summary>
		private string _segment;

		ApplicationEnvironment IEnvironmentProvider.GetEnvironment() => ApplicationEnvironment.Production;

		Task<string> IHttpClient.GetStringAsync(string url)
		{
			_requests.Add(url);
			return Task.FromResult("{ \"onlineInstallerUrl\": \"http://127.0.0.1/fvc_setup.exe\" }");
		}

		string ISegmentProvider.GetSegmentName() => _segment;

		/// <summary>
		/// An empty segment adds no query, while "Beta" is sent lowercased as segment=beta.
		/// </summary>
		[Theory]
		[InlineData("", "https://releases.dravoto.example/api/v1/products/fvc/installers/online")]
		[InlineData("Beta", "https://releases.dravoto.example/api/v1/products/fvc/installers/online?segment=beta")]
		public void DistributionApi_GivesTheInstallerOfTheProductsSegment(string segment, string request)
		{
			_segment = segment;
			var provider = new UrlDistributionOnlineInstallerUrlProvider(this, "fvc", this, this);

			Assert.Equal(new Uri("http://127.0.0.1/fvc_setup.exe"), provider.GetOnlineInstallerUrl());
			// The provider makes exactly one request, to the expected URL.
			Assert.Equal(new[] { request }, _requests);
		}

		[Fact]
		public void ReleasesIni_GivesEachProductsOnlineUrl()
		{
			var ini = new Ini();
			ini.Load("; releases\r\n[FVC]\r\nVersion = 5.0\r\nOnlineUrl = \"http://127.0.0.1/fvc.exe\"\r\n\r\n[FMB]\r\nOnlineUrl = \"http://127.0.0.1/fmb.exe\"\r\n");

			// Ini keeps the text around '=' as it stands, so the key must be written with its
			// trailing space and the value keeps its leading space and quotes.
			Assert.Equal(" \"http://127.0.0.1/fvc.exe\"", ini.GetValue("OnlineUrl ", "FVC"));
			// "fmb" finds the [FMB] section, so section names match regardless of case.
			Assert.Equal("http://127.0.0.1/fmb.exe", ini.GetValue("OnlineUrl ", "fmb").Trim('"', ' '));
			// A section that is absent gives an empty string, not null.
			Assert.Equal(string.Empty, ini.GetValue("OnlineUrl ", "FYB"));
		}

		[Fact]
		public void IniOfAFileNotYetWritten_StartsEmpty()
		{
			var ini = new Ini(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".ini"));

			Assert.Empty(ini.GetKeys(""));
			Assert.Empty(ini.GetSections());
		}
	}
}
