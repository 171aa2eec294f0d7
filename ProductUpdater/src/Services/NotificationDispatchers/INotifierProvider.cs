/*
 * Hands out the next notifier to use and records when the last notification was made.
 */
using System;

namespace ProductUpdater.Services.NotificationDispatchers
{
    public interface INotifierProvider
    {
        INotifier GetNextNotifier();
        void UpdateLastNotificationTime(DateTime lastNotificationTime);
    }
}
