/*
 * Tests the gift popup view model against a current-user registry key and a temporary shell
 * script. The constructor writes a script that saves its arguments to a file beside it, stores the
 * script's path as ExePath under the test key, and builds the view model with Gift_Tray enabled.
 * It then calls Notify, and the class itself collects the analytics events through IAnalytics.
 * Each test runs one command and checks visibility, the close count, the saved arguments and the
 * order of events. Dispose deletes the key, the script and the arguments file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Analytics;
using Analytics.Events.ProductUpdater;
using Common.Tools;
using Microsoft.Win32;
using ProductUpdater.Model;
using ProductUpdater.ViewModels;
using Xunit;

namespace Dravoto.Tests.ProductUpdater
{
	public class GiftViewModelTests : IAnalytics, IDisposable
	{
		private const string KeyPath = @"Software\DravotoGiftViewModelTest";
		private readonly List<IEvent> _events = new List<IEvent>();
		/// <summary>
		/// A new GUID for each instance gives every test its own script and arguments file.
		/// </summary>
		private readonly string _converter = Path.Combine(Path.GetTempPath(), "dravoto_converter_" + Guid.NewGuid().ToString("N") + ".sh");
		private readonly GiftViewModel _gift;
		private int _closed;

		public GiftViewModelTests()
		{
			// The script writes its arguments to its own path plus ".args", so the file exists
			// only after the script has been started.
			File.WriteAllText(_converter, "#!/bin/sh\necho \"$@\" > \"$0.args\"\n");
			// The script must be executable before the view model starts it; WaitForExit ensures
			// chmod has finished before any test runs.
			Process.Start("chmod", "+x " + _converter).WaitForExit();
			var regedit = new Regedit(Hive.CurrentUser, KeyPath);
			using (var session = regedit.OpenSession())
			{
				session.SetValue("ExePath", _converter);
			}
			_gift = new GiftViewModel(this, new Settings("{ Gift_Tray: { Enabled: true } }"), DateTime.Today, regedit);
			_gift.GiftViewClosed += (sender, args) => _closed++;
			// Because Notify runs here, every test starts with the popup visible and
			// ShowGiftPopupFromTrayEvent already recorded.
			_gift.Notify();
		}

		void IAnalytics.HandleEvent(IEvent @event) => _events.Add(@event);

		public void Dispose()
		{
			// The false argument keeps the delete from throwing when the key is already gone.
			Registry.CurrentUser.DeleteSubKeyTree(KeyPath, false);
			File.Delete(_converter);
			File.Delete(_converter + ".args");
		}

		[Fact]
		public void Click_StartsTheConverterWithTheGift_AndCloses()
		{
			Assert.True(_gift.IsVisible);
			Assert.True(_gift.HasBeenDisplayed);

			_gift.StartFvcCommand.Execute(null);

			// The script runs in its own process, so the test polls for the arguments file up to
			// 100 times at 100 ms, about 10 seconds in all.
			for (var i = 0; i < 100 && !File.Exists(_converter + ".args"); i++)
			{
				Thread.Sleep(100);
			}
			// Trim removes the newline that echo writes after the arguments.
			Assert.Equal("/Gift", File.ReadAllText(_converter + ".args").Trim());
			Assert.False(_gift.IsVisible);
			Assert.Equal(1, _closed);
			Assert.Equal(new[] { typeof(ShowGiftPopupFromTrayEvent), typeof(RunFvcWithGiftEvent) }, _events.Select(e => e.GetType()));
		}

		[Fact]
		public void Cross_ClosesWithoutStartingTheConverter()
		{
			_gift.CloseCommand.Execute(null);

			Assert.False(_gift.IsVisible);
			Assert.Equal(1, _closed);
			Assert.False(File.Exists(_converter + ".args"));
			Assert.Equal(new[] { typeof(ShowGiftPopupFromTrayEvent), typeof(CloseGiftPopupByCrossEvent) }, _events.Select(e => e.GetType()));
		}
	}
}
