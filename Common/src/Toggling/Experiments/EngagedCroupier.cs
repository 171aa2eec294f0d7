using System;
using System.Collections.Generic;
using System.Linq;

namespace Toggling.Experiments
{
	/// <summary>
	/// Deals one variant; each variant's chance is its percent of the sum of all percents.
	/// </summary>
	public class EngagedCroupier<TVariant>
	{
		private readonly Dictionary<TVariant, int> _percents;
		private readonly OrdinaryRandom _random;

		public EngagedCroupier(Dictionary<TVariant, int> percents, OrdinaryRandom random)
		{
			_percents = percents;
			_random = random;
		}

		public TVariant Deal()
		{
			var roll = _random.Next(_percents.Values.Sum());
			foreach (var percent in _percents)
			{
				roll -= percent.Value;
				if (roll < 0)
				{
					return percent.Key;
				}
			}

			throw new InvalidOperationException("No variant has a percent above zero.");
		}
	}
}
