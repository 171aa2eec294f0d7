/*
 * Reads the last key activation time from a registry string; this class never writes it.
 */
using System;
using System.Globalization;
using Common.Tools;

namespace ProductUpdater.Model
{
    public class LastKeyActivationInfoProvider : ILastKeyActivationInfoProvider
    {
        private const string RegistryKey = "LastKeyActivationTime";
        private readonly IRegedit _regedit;

        public LastKeyActivationInfoProvider(IRegedit regedit)
        {
            _regedit = regedit;
        }

        public DateTime? GetLastKeyActivationTime()
        {
            using (var session = _regedit.OpenReadonlySession())
            {
                DateTime result;

                // Parsing uses the invariant culture, and a missing value or text that is not a
                // date gives null.
                if (
                    DateTime.TryParse(session.GetValue(RegistryKey, string.Empty), CultureInfo.InvariantCulture,
                        DateTimeStyles.None, out result))
                    return result;
            }

            return null;
        }
    }
}
