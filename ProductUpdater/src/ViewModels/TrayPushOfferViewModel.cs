/*
 * Adapts TrayMegaPackOfferModel to INotifier. Readiness, installation time and the displayed flag
 * come from the model. Notify sets that flag and tells the model the notification was shown before
 * it shows the popup for the given time. Every hide, whether by timeout, accept or cross, reports
 * NotificationHided to the model.
 */
using System;
using System.Windows.Input;
using Common.Commands;
using ProductUpdater.Model;
using ProductUpdater.Services;

namespace ProductUpdater.ViewModels
{
    /// <summary>
    /// The one-time mega pack tray offer. Accept opens the payment; the cross closes the offer.
    /// </summary>
    public class TrayPushOfferViewModel : PopupViewModel, INotifier
    {
        private readonly TrayMegaPackOfferModel _model;
        private readonly TimeSpan _timeShown;

        public TrayPushOfferViewModel(TrayMegaPackOfferModel model, TimeSpan timeShown)
        {
            _model = model;
            _timeShown = timeShown;
            AcceptCommand = new DelegateCommand(Accept);
            CloseCommand = new DelegateCommand(CloseByCross);
        }

        public ICommand AcceptCommand { get; }

        public ICommand CloseCommand { get; }

        public DateTime LastNotificationTime { get; private set; }

        public DateTime LastNotificationPopupTimeProvidedByApplication => LastNotificationTime;

        public DateTime LastNotificationPopupTimeProvidedByInstaller => default(DateTime);

        public DateTime InstallationTimestamp => _model.FvcInstallationTimeStamp;

        public bool IsReady => _model.IsReady;

        /// <summary>
        /// Kept in the model, so every view model that shares the model sees the same flag.
        /// </summary>
        public bool HasBeenDisplayed => _model.AlreadyDisplayed;

        public bool NotificationWasShownAfterUpdateOrInstallation => HasBeenDisplayed;

        public bool ShouldSendStatistics { get; set; }

        public NotificationType NotificationType => NotificationType.Offer;

        public void Notify()
        {
            _model.AlreadyDisplayed = true;
            LastNotificationTime = DateTime.Now;
            _model.NotificationShown();
            ShowFor(_timeShown);
        }

        protected override void Hide()
        {
            base.Hide();
            _model.NotificationHided();
        }

        private void Accept()
        {
            Hide();
            // Hide runs first, so the model has received NotificationHided before Accept.
            _model.Accept();
        }

        private void CloseByCross()
        {
            // The cross event reaches the model before the NotificationHided that Hide then
            // reports.
            _model.NotificationHidedByCross();
            Hide();
        }
    }
}
