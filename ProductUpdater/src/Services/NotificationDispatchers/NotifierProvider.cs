/*
 * Picks which notifier, if any, should be shown now, in priority order: an offer, then a gift,
 * then a fake update, then a regular update. After an offer or gift is chosen, lower-priority
 * kinds stay blocked for the offer interval plus that notification's display time. All searches
 * share one NotifierCircularQueue, so they rotate through notifiers from a common cursor. The
 * dispatcher reports the last shown time through UpdateLastNotificationTime, and only the regular
 * update check reads it.
 */
using System;
using System.Collections.Generic;
using System.Security.AccessControl;
using System.Threading;
using ProductUpdater.Model;

namespace ProductUpdater.Services.NotificationDispatchers
{
    public class NotifierProvider : INotifierProvider
    {
        private readonly Settings _settings;
        private readonly ICurrentTimeProvider _currentTimeProvider;
        private readonly NotifierCircularQueue _notifiersQueue;
        /// <summary>
        /// The old-user search overwrites this for each notifier it tests, so it holds the delay of
        /// the last one checked.
        /// </summary>
        private TimeSpan _fakeNotificationDelay;
        private readonly bool _showNotificationsRepeatedly;
        private readonly TimeSpan _delayBetweenNotifications;
        /// <summary>
        /// Stays DateTime.MinValue until the dispatcher sets it.
        /// </summary>
        private DateTime _lastNotification;
        private DateTime _offerShowTime;
        private DateTime _giftShowTime;

        public NotifierProvider(Settings settings,
            IEnumerable<INotifier> notifiers,
            TimeSpan delayBetweenNotifications,
            ICurrentTimeProvider currentTimeProvider)
        {
            _settings = settings;
            _currentTimeProvider = currentTimeProvider;
            _fakeNotificationDelay = TimeSpan.FromDays(settings.FakeUpdateTray.CycleIntervalInDays);
            _showNotificationsRepeatedly = settings.RealUpdateTray.ShowRepeatedly;
            _delayBetweenNotifications = delayBetweenNotifications;
            // MinValue means no offer or gift has been shown yet, so the first interval checks
            // pass.
            _offerShowTime = DateTime.MinValue;
            _giftShowTime = DateTime.MinValue;

            _notifiersQueue = new NotifierCircularQueue(notifiers);

        }

        public INotifier GetNextNotifier()
        {
            var time = _currentTimeProvider.GetCurrentDateTime();

            var notifier = GetOfferNotifier();
            if (notifier != null)
            {
                _offerShowTime = time;
                return notifier;
            }

            // With an offer interval of 5 minutes and 10 seconds shown, nothing else is picked
            // within 310 seconds of the last offer.
            if (!IntervalElapsedAfterNotification(_offerShowTime, _settings.FakeUpdateTray.FakeUpdateTrayTimeShownInSec))
                return null;

            if (_settings.Gift != null)
            {
                var giftNotifier = GetGiftNotifier();
                if (giftNotifier != null)
                {
                    _giftShowTime = time;
                    return giftNotifier;
                }

                if (!IntervalElapsedAfterNotification(_giftShowTime, _settings.Gift.TrayTimeShownInSec))
                    return null;
            }

            var retVal = GetFakeNotifier(time);
            // Only fake update picks get ShouldSendStatistics set; a regular pick is returned
            // unchanged.
            if (retVal != null) retVal.ShouldSendStatistics = true;
            return retVal ?? GetRegularNotifier(time);
        }

        private bool IntervalElapsedAfterNotification(DateTime notifierShowTime, double notificationDurationInSeconds)
        {
            // A missing Offer section counts as 0 minutes. The clock is read again here instead of
            // reusing the time taken in GetNextNotifier.
            var offerTime = (_settings.Offer?.IntervalBetweenOfferAndUpdateInMinutes ?? 0)*60 + notificationDurationInSeconds;
            return _currentTimeProvider.GetCurrentDateTime() - notifierShowTime > TimeSpan.FromSeconds(offerTime);
        }

        public void UpdateLastNotificationTime(DateTime lastNotificationTime)
        {
            _lastNotification = lastNotificationTime;
        }

        private INotifier GetGiftNotifier()
        {
            if (_settings.Gift == null)
                return null;

            if (!_settings.Gift.IsEnabled)
                return null;

            return _notifiersQueue.GetNextNotifier(n => {
                if (n.NotificationType != NotificationType.Gift)
                    return false;
                // Truncating to the date makes a notifier installed at 15:00 with a setting of 3
                // eligible from midnight at the start of the third day after installation.
                var date = n.InstallationTimestamp.Date.AddDays(_settings.Gift.ShowSinceDaysAfterClose);
                // IsFvcRunning is evaluated last, so the mutex probe runs only for gift notifiers
                // that pass the date and display tests.
                return date <= _currentTimeProvider.GetCurrentDateTime() && !n.HasBeenDisplayed && !IsFvcRunning();
            });

        }

        private static bool IsFvcRunning()
        {
            var mutexInstanceIsRunning = false;
            try
            {
                // Opening an existing global mutex succeeds only if some process has created it. A
                // missing mutex throws WaitHandleCannotBeOpenedException and gives false, while
                // other exceptions propagate to the caller.
                var mutex = Mutex.OpenExisting("Global\\77c0f307-5655-4f81-882f-ee5f5fea67d2", MutexRights.Modify | MutexRights.Synchronize);
                mutexInstanceIsRunning = true;
                // Close only releases this handle.
                mutex.Close();
            }
            catch (WaitHandleCannotBeOpenedException) { }
            return mutexInstanceIsRunning;
        }

        private INotifier GetOfferNotifier()
        {
            if (_settings.Offer == null)
                return null;

            if (!_settings.Offer.IsEnabled)
                return null;

            return _notifiersQueue.GetNextNotifier(n =>
            {
                if (n.NotificationType != NotificationType.Offer)
                    return false;
                var date = n.InstallationTimestamp.Date.AddDays(_settings.Offer.ShowSinceDaysAfterInstallation);
                return date <= _currentTimeProvider.GetCurrentDateTime() && !n.HasBeenDisplayed;
            });

        }

        private INotifier GetFakeNotifier(DateTime time)
        {
            if (!_settings.FakeUpdateTray.IsEnabled)
                return null;

            // A value of -1 selects the old-user path, which schedules by elapsed days instead of
            // by a weekday.
            if (_settings.FakeUpdateTray.UpdateDayOfWeek == -1)
                return GetNextNotifierForOldUser(time);

            var firstNotifier = _notifiersQueue.GetNextNotifier(n =>
            {
                if (n.NotificationType != NotificationType.Update)
                    return false;
                var date = n.InstallationTimestamp.Date.AddDays(_settings.FakeUpdateTray.FakeUpdateFirstShownSinceDaysAfterInstallation);
                // A first-time show needs two things: the installation date plus the delay has
                // passed, and the application's last popup time is still before that date.
                return n.LastNotificationPopupTimeProvidedByApplication < date && date <= _currentTimeProvider.GetCurrentDateTime();
            });

            var retVal = firstNotifier;
            if (firstNotifier == null)
            {

                // Without a first-time candidate, updates are offered only on the configured
                // weekday, and only to notifiers not already notified that day.
                if (!IsDayForNotification(time))
                    return null;

                retVal = _notifiersQueue.GetNextNotifier(n => n.LastNotificationTime.Date != time.Date
                                                              && n.NotificationType == NotificationType.Update);

            }

            return retVal;
        }

        private INotifier GetNextNotifierForOldUser(DateTime time)
        {
            return _notifiersQueue.GetNextNotifier(n =>
            {
                if (n.NotificationType != NotificationType.Update)
                    return false;

                if (n.LastNotificationTime.Date == time.Date)
                    return false;

                // A notifier already shown after its update or installation waits
                // CycleIntervalInDays, otherwise FakeUpdateFirstShownSinceDaysAfterInstallation
                // days. With a value of 14 it needs more than 14 days since its last notification.
                _fakeNotificationDelay = TimeSpan.FromDays(n.NotificationWasShownAfterUpdateOrInstallation
                    ? _settings.FakeUpdateTray.CycleIntervalInDays
                    : _settings.FakeUpdateTray.FakeUpdateFirstShownSinceDaysAfterInstallation);
                return (time - n.LastNotificationTime) > _fakeNotificationDelay;
            });
        }

        private bool IsDayForNotification(DateTime time)
        {
            var currentDay = time.DayOfWeek;
            // The value is reduced modulo 7 and compared to DayOfWeek, where Sunday is 0, so 8
            // means Monday. A negative value that is not a multiple of 7 gives a negative
            // remainder and never matches.
            int? targetDay = (_settings.FakeUpdateTray.UpdateDayOfWeek % 7);

            if ((int)currentDay != targetDay)
                return false;

            return targetDay != null;
        }

        private INotifier GetRegularNotifier(DateTime time)
        {

            if (!_settings.RealUpdateTray.IsEnabled)
                return null;

            // Before any update _lastNotification is MinValue, which makes this span huge, so the
            // gap check passes.
            var timeAfterLastNotification = time - _lastNotification;

            if (_showNotificationsRepeatedly)
            {
                // With a 24-hour gap and the last notification 23 hours ago, nothing is returned.
                if (timeAfterLastNotification <= _delayBetweenNotifications)
                {
                    return null;
                }
            
                // Repeated mode accepts any ready update notifier, even one already displayed.
                return _notifiersQueue.GetNextNotifier(n => n.IsReady && n.NotificationType == NotificationType.Update);
            }

            if (timeAfterLastNotification <= _delayBetweenNotifications)
            {
                return null;
            }

            // Otherwise a ready update notifier is picked only while its HasBeenDisplayed is
            // false.
            return _notifiersQueue.GetNextNotifier(n => n.IsReady 
                                                        && n.NotificationType == NotificationType.Update 
                                                        && !n.HasBeenDisplayed);
        }
    }
}
