using System;
using System.Collections.Generic;

namespace Toggling
{
	/// <summary>
	/// The registered config toggles. A toggle that was never added is off.
	/// </summary>
	public static class Configuration
	{
		private static readonly Dictionary<Type, ConfigToggle> Toggles = new Dictionary<Type, ConfigToggle>();

		public static void Add(ConfigToggle toggle)
		{
			lock (Toggles)
			{
				Toggles[toggle.GetType()] = toggle;
			}
		}

		public static bool IsEnabled<TToggle>() where TToggle : ConfigToggle
		{
			lock (Toggles)
			{
				return Toggles.TryGetValue(typeof(TToggle), out var toggle) && toggle.IsEnabled;
			}
		}
	}
}
