/*
 * Tests EngagedCroupier.Deal with a random source whose roll is chosen by the test. This shows how
 * the percentage weights decide which variant a roll picks.
 */
using System;
using System.Collections.Generic;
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

			/// <summary>
			/// Keeps the bound that Deal asks for so the test can check it, then returns the fixed
			/// roll whatever the bound.
			/// </summary>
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

		/// <summary>
		/// With Monday at 30 and Tuesday at 70, the test expects roll 29 to give Monday and roll 30
		/// to give Tuesday, which pins the boundary of Monday's share. The roll is expected to be
		/// drawn below 100.
		/// </summary>
		[Theory]
		[InlineData(29, DayOfWeek.Monday)]
		[InlineData(30, DayOfWeek.Tuesday)]
		public void Deal_GivesEachVariantItsShareOfTheRolls(int roll, DayOfWeek expected)
		{
			var random = new FixedRandom(roll);

			Assert.Equal(expected, Croupier(random).Deal());
			Assert.Equal(100, random.MaxValue);
		}
	}
}
