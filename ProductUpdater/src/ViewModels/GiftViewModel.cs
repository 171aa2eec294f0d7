/*
 * Implements INotifier for the gift popup. Notify marks the popup displayed, stamps the time,
 * reports the show event and shows the popup for the number of seconds in the gift settings. Both
 * commands end in Close, which hides the view and raises GiftViewClosed. The popup always reports
 * itself ready and reports no installer time.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;
using Analytics;
using Analytics.Events.ProductUpdater;
using Common.Commands;
using Common.Tools;
using ProductUpdater.Model;
using ProductUpdater.Services;

namespace ProductUpdater.ViewModels
{
    /// <summary>
    /// The video converter's gift popup, shown once per run. A click starts the converter, whose
    /// path is read from its registry key, with the gift argument; the cross closes the popup.
    /// </summary>
    public class GiftViewModel : PopupViewModel, INotifier
    {
        private const string ConverterPathValueName = "ExePath";
        private const string GiftArgument = "/Gift";
        private readonly IAnalytics _analytics;
        private readonly Settings _settings;
        private readonly IRegedit _regedit;

        public GiftViewModel(IAnalytics analytics, Settings settings, DateTime installationDate, IRegedit regedit)
        {
            _analytics = analytics;
            _settings = settings;
            _regedit = regedit;
            InstallationTimestamp = installationDate;
            StartFvcCommand = new DelegateCommand(StartFvc);
            CloseCommand = new DelegateCommand(CloseByCross);
        }

        public event EventHandler GiftViewClosed;

        public ICommand StartFvcCommand { get; }

        public ICommand CloseCommand { get; }

        public DateTime LastNotificationTime { get; private set; }

        public DateTime LastNotificationPopupTimeProvidedByApplication => LastNotificationTime;

        /// <summary>
        /// default(DateTime) is DateTime.MinValue, so any comparison treats the installer as never
        /// having shown this popup.
        /// </summary>
        public DateTime LastNotificationPopupTimeProvidedByInstaller => default(DateTime);

        public DateTime InstallationTimestamp { get; }

        public bool IsReady => true;

        public bool HasBeenDisplayed { get; private set; }

        /// <summary>
        /// Follows this instance's HasBeenDisplayed, so a new instance starts out reporting that
        /// the popup was not shown.
        /// </summary>
        public bool NotificationWasShownAfterUpdateOrInstallation => HasBeenDisplayed;

        public bool ShouldSendStatistics { get; set; }

        public NotificationType NotificationType => NotificationType.Gift;

        public void Notify()
        {
            HasBeenDisplayed = true;
            LastNotificationTime = DateTime.Now;
            _analytics.HandleEvent(new ShowGiftPopupFromTrayEvent());
            ShowFor(TimeSpan.FromSeconds(_settings.Gift.TrayTimeShownInSec));
        }

        private void StartFvc()
        {
            _analytics.HandleEvent(new RunFvcWithGiftEvent());
            string converterPath;
            // The registry session is disposed before the popup closes or the process starts; only
            // the path string is kept.
            using (var session = _regedit.OpenReadonlySession())
            {
                converterPath = session.GetValue(ConverterPathValueName, string.Empty);
            }
            // Close runs before Process.Start, so the popup is hidden and GiftViewClosed is raised
            // even if starting the converter throws.
            Close();
            Process.Start(converterPath, GiftArgument);
        }

        private void CloseByCross()
        {
            _analytics.HandleEvent(new CloseGiftPopupByCrossEvent());
            Close();
        }

        private void Close()
        {
            Hide();
            // Raised on both command paths. The timed hide from ShowFor calls Hide directly, so a
            // popup that times out does not raise this event.
            GiftViewClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
