using System;
using System.Collections.Generic;
using Common.Tools;
using Microsoft.Win32;
using Toggling.Experiments;
using Xunit;

namespace Dravoto.Tests.Common
{
	public class ExperimentsTests
	{
		private class FixedRandom : OrdinaryRandom
		{
			private readonly int _roll;

			public FixedRandom(int roll)
			{
				_roll = roll;
			}

			public int MaxValue { get; private set; }

			public override int Next(int maxValue)
			{
				MaxValue = maxValue;
				return _roll;
			}
		}

		private static EngagedCroupier<DayOfWeek> Croupier(OrdinaryRandom random)
		{
			var percents = new Dictionary<DayOfWeek, int> { { DayOfWeek.Monday, 30 }, { DayOfWeek.Tuesday, 70 } };
			return new EngagedCroupier<DayOfWeek>(percents, random);
		}

		[Theory]
		[InlineData(0, DayOfWeek.Monday)]
		[InlineData(29, DayOfWeek.Monday)]
		[InlineData(30, DayOfWeek.Tuesday)]
		[InlineData(99, DayOfWeek.Tuesday)]
		public void Deal_GivesEachVariantItsShareOfTheRolls(int roll, DayOfWeek expected)
		{
			var random = new FixedRandom(roll);

			Assert.Equal(expected, Croupier(random).Deal());
			Assert.Equal(100, random.MaxValue);
		}

		[Fact]
		public void Storage_KeepsTheDealtVariantInTheRegistry()
		{
			var path = @"Software\DravotoVariantStorageTest" + Guid.NewGuid().ToString("N");
			var converter = new VariantConverter<DayOfWeek>();
			try
			{
				Assert.Null(new RegistryBasedVariantStorage(new Regedit(Hive.CurrentUser, path)).GetVariant("Gift"));

				var dealt = Croupier(new FixedRandom(50)).Deal();
				new RegistryBasedVariantStorage(new Regedit(Hive.CurrentUser, path)).SaveVariant("Gift", converter.ConvertToString(dealt));

				var stored = new RegistryBasedVariantStorage(new Regedit(Hive.CurrentUser, path)).GetVariant("Gift");
				Assert.True(converter.TryConvertFromString(stored, out var variant));
				Assert.Equal(DayOfWeek.Tuesday, variant);
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree(path, false);
			}
		}
	}
}
