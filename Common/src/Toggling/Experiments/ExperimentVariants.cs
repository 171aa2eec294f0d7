using System;

namespace Toggling.Experiments
{
	/// <summary>
	/// The variants of an experiment: the members of the enum TVariant.
	/// </summary>
	public class ExperimentVariants<TVariant> where TVariant : struct
	{
		public bool Contains(TVariant variant)
		{
			return Enum.IsDefined(typeof(TVariant), variant);
		}
	}
}
