using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Tools;
using Common.Tools.Web;
using Microsoft.Win32;
using ProductUpdater.Model;
using ProductUpdater.Services;
using Xunit;

namespace Dravoto.Tests.ProductUpdater
{
	public class InstallerUrlTests : IEnvironmentProvider, IHttpClient, IDisposable
	{
		private const string KeyPath = @"Software\DravotoInstallerUrlTest";
		private readonly List<string> _requests = new List<string>();

		ApplicationEnvironment IEnvironmentProvider.GetEnvironment() => ApplicationEnvironment.Production;

		Task<string> IHttpClient.GetStringAsync(string url)
		{
			_requests.Add(url);
			return Task.FromResult("{ \"onlineInstallerUrl\": \"http://127.0.0.1/fvc_setup.exe\" }");
		}

		public void Dispose() => Registry.LocalMachine.DeleteSubKeyTree(KeyPath, false);

		[Theory]
		[InlineData(null, "https://releases.dravoto.example/api/v1/products/fvc/installers/online")]
		[InlineData("Beta", "https://releases.dravoto.example/api/v1/products/fvc/installers/online?segment=beta")]
		public void DistributionApi_GivesTheInstallerOfTheProductsSegment(string segment, string request)
		{
			if (segment != null)
			{
				using (var key = Registry.LocalMachine.CreateSubKey(KeyPath))
				{
					key.SetValue("Segment", segment);
				}
			}
			var provider = new UrlDistributionOnlineInstallerUrlProvider(this, "fvc", this, new SegmentProvider(new RegistryHelper(), KeyPath));

			Assert.Equal(new Uri("http://127.0.0.1/fvc_setup.exe"), provider.GetOnlineInstallerUrl());
			Assert.Equal(new[] { request }, _requests);
		}

		[Fact]
		public void ReleasesIni_GivesEachProductsOnlineUrl()
		{
			var ini = new Ini();
			ini.Load("; releases\r\n[FVC]\r\nVersion = 5.0\r\nOnlineUrl = \"http://127.0.0.1/fvc.exe\"\r\n\r\n[FMB]\r\nOnlineUrl = \"http://127.0.0.1/fmb.exe\"\r\n");

			Assert.Equal(" \"http://127.0.0.1/fvc.exe\"", ini.GetValue("OnlineUrl ", "FVC"));
			Assert.Equal("http://127.0.0.1/fmb.exe", ini.GetValue("OnlineUrl ", "fmb").Trim('"', ' '));
			Assert.Equal(string.Empty, ini.GetValue("OnlineUrl ", "FYB"));
		}
	}
}
