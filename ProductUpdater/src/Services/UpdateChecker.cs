/*
 * Asks the updater library whether a newer version exists for the application's type, version and
 * culture. Any status other than Available counts as no update.
 */
using ProductUpdater.Model;

namespace ProductUpdater.Services
{
    public class UpdateChecker : IUpdateChecker
    {
        public bool IsNewVersionAvailable(IDravotoApplication dravotoApplication)
        {
            return (FmUpdater.AppUpdater.CheckForUpdate(
                dravotoApplication.AppType, dravotoApplication.CurrentVersion, dravotoApplication.CultureInfo) ==
                                         FmUpdater.UpdateStatus.Available
                    );
        }
    }
}
