/*
 * Stores and reads the time an offer was last shown as a registry string. The string is written
 * from the local clock and parsed back with the invariant culture.
 */
using System;
using System.Globalization;
using Common.Tools;

namespace ProductUpdater.Model
{
    public class LastDisplayTimeInfoProvider : ILastDisplayTimeInfoProvider
    {
        private const string RegistryKey = "UnsubscribeOfferLastDisplayTime";
        private readonly IRegedit _regedit;

        public LastDisplayTimeInfoProvider(IRegedit regedit)
        {
            _regedit = regedit;
        }

        public DateTime? GetLastDisplayTime()
        {
            using (var session = _regedit.OpenReadonlySession())
            {
                DateTime result;

                // A missing or unparseable value returns null rather than throwing.
                if (
                    DateTime.TryParse(session.GetValue(RegistryKey, string.Empty), CultureInfo.InvariantCulture,
                        DateTimeStyles.None, out result))
                    return result;
            }

            return null;
        }

        public void SetLastDisplayTime()
        {
            using (var session = _regedit.OpenSession())
            {
                // Invariant formatting keeps the text readable by the parse above under any user
                // locale; the default format drops fractions of a second.
                session.SetValue(RegistryKey, DateTime.Now.ToString(CultureInfo.InvariantCulture));
            }
        }
    }
}
