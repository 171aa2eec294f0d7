/*
 * Describes one notification source: whether it is ready, whether it has been shown, timestamps
 * from application, installer and installation, and a Notify call.
 */
using System;
using ProductUpdater.Views;

namespace ProductUpdater.Services
{
    public interface INotifier
    {
        DateTime LastNotificationTime { get; }
        DateTime LastNotificationPopupTimeProvidedByApplication { get; }
        DateTime LastNotificationPopupTimeProvidedByInstaller { get; }
        DateTime InstallationTimestamp { get; }
        bool IsReady { get; }
        bool HasBeenDisplayed { get; }
        bool NotificationWasShownAfterUpdateOrInstallation { get; }
        /// <summary>
        /// The only settable member, letting callers switch statistics sending on or off.
        /// </summary>
        bool ShouldSendStatistics { get; set; }
        void Notify();
        /// <summary>
        /// Tells which kind, Update, Offer or Gift, this notifier produces.
        /// </summary>
        NotificationType NotificationType { get; }
    }
}
