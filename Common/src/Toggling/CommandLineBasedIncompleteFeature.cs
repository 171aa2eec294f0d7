using System;
using System.Linq;

namespace Toggling
{
	/// <summary>
	/// An unfinished feature that is on only when the program is started with /FeatureName.
	/// </summary>
	public abstract class CommandLineBasedIncompleteFeature
	{
		private readonly string _featureName;

		protected CommandLineBasedIncompleteFeature(string featureName)
		{
			_featureName = featureName;
		}

		public bool IsEnabled => Environment.GetCommandLineArgs()
			.Any(argument => string.Equals(argument, "/" + _featureName, StringComparison.OrdinalIgnoreCase));
	}
}
