/*
 * Exercises registry-backed helpers under a test key in the current-user hive. It covers typed
 * reads and writes through RegistryHelper, the display count and display time, the key activation
 * providers, and how GiftExperiment stores its variant. Both the constructor and Dispose delete
 * the whole key, so each test starts and ends without it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Common.Tools;
using Microsoft.Win32;
using ProductUpdater.Model;
using ProductUpdater.Model.Experiments;
using Toggling.Experiments;
using Xunit;

namespace Dravoto.Tests.ProductUpdater
{
	public class RegistryTests : IDisposable
	{
		private const string KeyPath = @"Software\DravotoProductUpdaterTest";

		/// <summary>
		/// Deleting first removes values left by an earlier run that did not finish.
		/// </summary>
		public RegistryTests() => Dispose();

		public void Dispose() => Registry.CurrentUser.DeleteSubKeyTree(KeyPath, false);

		[Fact]
		public void RegistryHelper_WritesUnderCurrentUser_AndReadsBack()
		{
			var helper = new RegistryHelper();
			// The date is written and read with the same culture.
			var culture = new CultureInfo("ru-RU");
			var time = new DateTime(2026, 3, 4, 5, 6, 7);

			// Missing values read as (false, default), false, and an empty string.
			Assert.Equal((false, default(DateTime)), helper.ReadDateTime(Registry.CurrentUser, KeyPath, "Time", culture));
			Assert.False(helper.ReadBool(Registry.CurrentUser, KeyPath, "Shown"));
			Assert.Equal(string.Empty, helper.ReadString(Registry.CurrentUser, KeyPath, "Text"));

			helper.WriteDateTime(time, KeyPath, "Time", culture);
			helper.WriteBool(true, KeyPath, "Shown");
			helper.WriteString("beta", KeyPath, "Text");

			Assert.Equal((true, time), helper.ReadDateTime(Registry.CurrentUser, KeyPath, "Time", culture));
			Assert.True(helper.ReadBool(Registry.CurrentUser, KeyPath, "Shown"));
			Assert.Equal("beta", helper.ReadString(Registry.CurrentUser, KeyPath, "Text"));
		}

		[Fact]
		public void Providers_KeepTheDisplayCountAndTimes()
		{
			var regedit = new Regedit(Hive.CurrentUser, KeyPath);
			var counter = new DisplayNumberCounter(regedit);
			counter.Increase();
			counter.Increase();
			// A new counter on the same key reads 2, which shows the count is kept in the
			// registry.
			Assert.Equal(2, new DisplayNumberCounter(regedit).Value);

			var display = new LastDisplayTimeInfoProvider(regedit);
			Assert.Null(display.GetLastDisplayTime());
			// The stored time is only checked to fall between one second before the call and now.
			var before = DateTime.Now.AddSeconds(-1);
			display.SetLastDisplayTime();
			Assert.InRange(display.GetLastDisplayTime().Value, before, DateTime.Now);

			var activated = new LastKeyActivationInfoProvider(regedit);
			// The Never subkey is never written, so the aggregate must still return the date from
			// the other provider, even though it comes second in the list.
			var never = new LastKeyActivationInfoProvider(new Regedit(Hive.CurrentUser, KeyPath + @"\Never"));
			using (var session = regedit.OpenSession())
			{
				session.SetValue("LastKeyActivationTime", new DateTime(2026, 1, 2).ToString(CultureInfo.InvariantCulture));
			}
			Assert.Equal(new DateTime(2026, 1, 2), new AggregatedLastKeyActivationInfoProvider(new[] { never, activated }).GetLastKeyActivationTime());
		}

		[Fact]
		public void GiftExperiment_DealsOnTheFirstLaunch_ThenKeepsTheStoredVariant()
		{
			var storage = new RegistryBasedVariantStorage(new Regedit(Hive.CurrentUser, KeyPath));
			// The local function captures the variable, so the reassignment below makes the second
			// experiment deal OfferAppear at 100%.
			var percents = new Dictionary<GiftExperimentVariants, int> { { GiftExperimentVariants.OfferDissapear, 100 } };
			GiftExperiment Experiment() => new GiftExperiment(new ExperimentVariants<GiftExperimentVariants>(),
				new EngagedCroupier<GiftExperimentVariants>(percents, new OrdinaryRandom()), storage, new VariantConverter<GiftExperimentVariants>());

			var first = Experiment();
			percents = new Dictionary<GiftExperimentVariants, int> { { GiftExperimentVariants.OfferAppear, 100 } };
			var second = Experiment();

			Assert.True(first.IsFirstLaunched);
			Assert.Equal(GiftExperimentVariants.OfferDissapear, first.Variant);
			// The second experiment keeps OfferDissapear from storage instead of dealing again.
			Assert.False(second.IsFirstLaunched);
			Assert.Equal(GiftExperimentVariants.OfferDissapear, second.Variant);
		}
	}
}
