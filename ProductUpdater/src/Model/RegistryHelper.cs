/*
 * Reads and writes string-encoded registry values. Reads take any hive and return a fallback when
 * the subkey is missing: false for bools, (false, default date) for dates, an empty string for
 * strings. Writes always go to HKCU and create the subkey when needed. Bools are stored as "1" or
 * "0" and dates as culture-formatted text, so the reader must use the writer's culture.
 */
using System;
using System.Globalization;
using Microsoft.Win32;

namespace ProductUpdater.Model
{
    internal class RegistryHelper : IRegistryHelper
    {
        public bool ReadBool(RegistryKey registryKey, string path, string keyName)
        {
            using (var rk = registryKey.OpenSubKey(path))
            {
                // Only a string "1" counts as true; a numeric 1 fails the as-string cast and reads
                // as false.
                return rk != null && rk.GetValue(keyName) as string == "1";
            }
        }

        public void WriteBool(bool value, string path, string keyName)
        {
            using (var rk = Registry.CurrentUser.CreateSubKey(path))
            {
                // Stored as a string so that ReadBool's string comparison matches it.
                rk.SetValue(keyName, value ? "1" : "0");
            }
        }

        public (bool result, DateTime date) ReadDateTime(RegistryKey registryKey, string path, string keyName, CultureInfo cultureInfo)
        {
            using (var rk = registryKey.OpenSubKey(path))
            {
                if (rk == null)
                {
                    return (false, default(DateTime));
                }
                // An absent or non-string value becomes null, TryParse then fails, and the tuple
                // carries false with default(DateTime).
                var successFlag = DateTime.TryParse(rk.GetValue(keyName) as string, cultureInfo, DateTimeStyles.None, out var value);
                return (successFlag, value);
            }
        }

        public void WriteDateTime(DateTime value, string path, string keyName, CultureInfo cultureInfo)
        {
            using (var rk = Registry.CurrentUser.CreateSubKey(path))
            {
                // ToString with the given culture must match the culture later passed to
                // ReadDateTime; for example, both popup-time paths use ru-RU.
                rk.SetValue(keyName, value.ToString(cultureInfo));
            }
        }

        public string ReadString(RegistryKey registryKey, string path, string keyName)
        {
            using (var rk = registryKey.OpenSubKey(path))
            {
                if (rk == null)
                {
                    return string.Empty;
                }

                try
                {
                    // A missing value makes GetValue return null, and the resulting exception is
                    // caught below and mapped to an empty string.
                    return rk.GetValue(keyName).ToString();
                }
                catch (Exception)
                {
                    return string.Empty;
                }
            }
        }

        public void WriteString(string value, string path, string keyName)
        {
            using (var rk = Registry.CurrentUser.CreateSubKey(path))
            {
                rk.SetValue(keyName, value);
            }
        }
    }
}
