/*
 * Wraps one registry key, which may be null, for typed reads and writes and releases it on
 * Dispose. A null key reads as absent; SetValue needs a real key.
 */
using System;
using System.Globalization;
using Microsoft.Win32;

namespace Common.Tools
{
	public class RegeditSession : IDisposable
	{
		private readonly RegistryKey _key;

		public RegeditSession(RegistryKey key)
		{
			_key = key;
		}

		public T GetValue<T>(string name, T defaultValue)
		{
			var value = _key?.GetValue(name);
			if (value == null)
			{
				return defaultValue;
			}
			// A stored value of another type is converted with the invariant culture, so a string
			// "42" read as int gives 42.
			return value is T typed ? typed : (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
		}

		public void SetValue(string name, object value)
		{
			_key.SetValue(name, value);
		}

		public bool KeyExists(string name)
		{
			return _key?.GetValue(name) != null;
		}

		public void Dispose()
		{
			_key?.Dispose();
		}
	}
}
