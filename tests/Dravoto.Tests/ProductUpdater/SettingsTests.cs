/*
 * Checks that Settings maps the remote JSON names to its properties and fills defaults for what is
 * absent. It then has SettingsRetriever fetch JSON from a local HttpListener, and builds Settings
 * again from what the retriever gives once the listener has stopped.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using ProductUpdater.Model;
using ProductUpdater.Services;
using Xunit;

namespace Dravoto.Tests.ProductUpdater
{
	public class SettingsTests
	{
		[Fact]
		public void Settings_ReadTheRemoteNames_AndKeepDefaultsForWhatIsAbsent()
		{
			var settings = new Settings(@"{ Real_Update_Tray: { Enabled: true, CycleIntervalInHours: 12 },
				Fake_Update_Tray: { UpdateDayOfWeek: 3, FakeUpdateFistShowInDays: 2 }, OfferOnUnsubscribe_MaximumNumberOfDisplay: 4, Gift_Tray: { Enabled: true } }");

			Assert.True(settings.RealUpdateTray.IsEnabled);
			Assert.Equal(12, settings.RealUpdateTray.CycleIntervalInHours);
			Assert.Equal(3, settings.FakeUpdateTray.UpdateDayOfWeek);
			Assert.Equal(2, settings.FakeUpdateTray.FakeUpdateFirstShownInDays);
			Assert.Equal(1, settings.FakeUpdateTray.FakeUpdateFirstShownSinceDaysAfterInstallation);
			Assert.Equal(4, settings.OfferOnUnsubscribeMaximumNumberOfDisplay);
			Assert.Equal(3, settings.Gift.ShowSinceDaysAfterClose);
		}

		[Fact]
		public void Retriever_GivesTheServedSettings_ElseTheBuiltInDefaults()
		{
			const string served = "{ Real_Update_Tray: { CycleIntervalInHours: 6 } }";
			// Binding to port 0 lets the system pick a free port, which is read and then released
			// for HttpListener.
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			var url = $"http://127.0.0.1:{((IPEndPoint)probe.LocalEndpoint).Port}/updater_settings.json";
			probe.Stop();
			var listener = new HttpListener();
			listener.Prefixes.Add(url.Substring(0, url.LastIndexOf('/') + 1));
			listener.Start();
			// The task serves exactly one request; GetContext blocks until it arrives.
			Task.Run(() =>
			{
				var context = listener.GetContext();
				var body = Encoding.UTF8.GetBytes(served);
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			});

			Assert.Equal(served, new SettingsRetriever().GetSettings(url));
			listener.Stop();

			// With the listener stopped, Settings built from the retriever's result uses the
			// defaults: 24 hours, day -1, offer enabled, and no Gift section.
			var defaults = new Settings(new SettingsRetriever().GetSettings(url));
			Assert.Equal(24, defaults.RealUpdateTray.CycleIntervalInHours);
			Assert.Equal(-1, defaults.FakeUpdateTray.UpdateDayOfWeek);
			Assert.True(defaults.Offer.IsEnabled);
			Assert.Null(defaults.Gift);
		}
	}
}
