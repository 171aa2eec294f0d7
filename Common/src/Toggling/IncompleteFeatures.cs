using System;
using System.Collections.Generic;

namespace Toggling
{
	/// <summary>
	/// The registered incomplete features. A feature that was never added is off.
	/// </summary>
	public static class IncompleteFeatures
	{
		private static readonly Dictionary<Type, CommandLineBasedIncompleteFeature> Features = new Dictionary<Type, CommandLineBasedIncompleteFeature>();

		public static void Add(CommandLineBasedIncompleteFeature feature)
		{
			lock (Features)
			{
				Features[feature.GetType()] = feature;
			}
		}

		public static bool IsEnabled<TFeature>() where TFeature : CommandLineBasedIncompleteFeature
		{
			lock (Features)
			{
				return Features.TryGetValue(typeof(TFeature), out var feature) && feature.IsEnabled;
			}
		}
	}
}
