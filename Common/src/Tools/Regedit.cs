/*
 * Opens one registry key path under the chosen hive as a RegeditSession. The read-only session
 * opens the key without write access and wraps null when the key is absent; the writable session
 * creates the key when it is missing.
 */
using Microsoft.Win32;

namespace Common.Tools
{
	public class Regedit : IRegedit
	{
		private readonly Hive _hive;
		private readonly string _keyPath;

		public Regedit(Hive hive, string keyPath)
		{
			_hive = hive;
			_keyPath = keyPath;
		}

		public RegeditSession OpenReadonlySession()
		{
			return new RegeditSession(BaseKey().OpenSubKey(_keyPath, false));
		}

		public RegeditSession OpenSession()
		{
			return new RegeditSession(BaseKey().CreateSubKey(_keyPath));
		}

		private RegistryKey BaseKey()
		{
			// Any hive other than LocalMachine, CurrentUser included, maps to the current user
			// root.
			return _hive == Hive.LocalMachine ? Registry.LocalMachine : Registry.CurrentUser;
		}
	}
}
