/*
 * Wraps one IDravotoApplication as an INotifier popup: readiness and timestamps are read from the
 * application, and the show time is written back to it. ShouldSendStatistics is set from outside.
 * While it is true, showing, clicking and closing each send a CustomProductUpdaterEvent named
 * after the application's type, and Update asks for a "fake" download instead of a "real" one.
 */
using System;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Analytics;
using Analytics.Events.ProductUpdater;
using Common.Commands;
using ProductUpdater.Model;
using ProductUpdater.Services;
using ProductUpdater.Tools;

namespace ProductUpdater.ViewModels
{
    /// <summary>
    /// The update popup of one product. Update downloads and runs the product's online installer;
    /// a notification chosen as a fake update sends its statistics and installs as such.
    /// </summary>
    public class ProductUpdateViewModel : PopupViewModel, INotifier
    {
        private readonly IDravotoApplication _app;
        private readonly IAnalytics _analytics;
        private readonly Settings _settings;

        public ProductUpdateViewModel(IDravotoApplication app, IAnalytics analytics, Settings settings)
        {
            _app = app;
            _analytics = analytics;
            _settings = settings;
            UpdateCommand = new DelegateCommand(Update);
            CloseCommand = new DelegateCommand(Close);
        }

        public BitmapImage Icon => _app.Icon;

        public ICommand UpdateCommand { get; }

        public ICommand CloseCommand { get; }

        public DateTime LastNotificationTime => _app.LastNotificationPopupTime;

        public DateTime LastNotificationPopupTimeProvidedByApplication => _app.LastNotificationPopupTimeProvidedByApplication;

        public DateTime LastNotificationPopupTimeProvidedByInstaller => _app.LastNotificationPopupTimeProvidedByInstaller;

        public DateTime InstallationTimestamp => _app.InstallationTimestamp;

        public bool IsReady => _app.IsNewVersionAvailable;

        public bool HasBeenDisplayed { get; private set; }

        /// <summary>
        /// True only when the application recorded a popup after its installation time; equal times
        /// count as not shown.
        /// </summary>
        public bool NotificationWasShownAfterUpdateOrInstallation => LastNotificationPopupTimeProvidedByApplication > InstallationTimestamp;

        public bool ShouldSendStatistics { get; set; }

        public NotificationType NotificationType => NotificationType.Update;

        public void Notify()
        {
            HasBeenDisplayed = true;
            // Stored on the application rather than here, so LastNotificationTime reads it back
            // from there.
            _app.LastNotificationPopupTime = DateTime.Now;
            SendStatisticsIfNeeded(AnalyticsEventType.ShowFakeInMainWindow);
            ShowFor(TimeSpan.FromSeconds(_settings.FakeUpdateTray.FakeUpdateTrayTimeShownInSec));
        }

        private void Update()
        {
            SendStatisticsIfNeeded(AnalyticsEventType.ClickFakeInMainWindow);
            // Read before Hide, which resets ShouldSendStatistics; with the two lines swapped,
            // every download would be "real".
            var updateType = ShouldSendStatistics ? "fake" : "real";
            Hide();
            _app.DownloadUpdate(updateType);
        }

        private void Close()
        {
            SendStatisticsIfNeeded(AnalyticsEventType.CloseFakeInMainWindow);
            Hide();
        }

        /// <summary>
        /// A notification counts as a fake update only while it is shown.
        /// </summary>
        protected override void Hide()
        {
            base.Hide();
            ShouldSendStatistics = false;
        }

        private void SendStatisticsIfNeeded(AnalyticsEventType eventType)
        {
            if (ShouldSendStatistics)
            {
                // GetString throws for an AppType outside its mapped products, so this line can
                // fail only while statistics are on.
                _analytics.HandleEvent(new CustomProductUpdaterEvent(_app.AppType.GetString(), eventType.ToString()));
            }
        }
    }
}
