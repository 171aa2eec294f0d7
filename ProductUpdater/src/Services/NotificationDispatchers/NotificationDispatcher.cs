/*
 * Runs the notification loop. After an initial delay it resets the provider's last-notification
 * time, starts a Scheduler that posts checks onto the notification thread's dispatcher, and runs
 * one check right away. Each check asks the INotifierProvider for the next notifier, shows it and
 * records the time, so the provider's timing rules decide what appears.
 */
using System;
using System.Threading;
using System.Timers;
using System.Windows.Threading;
using ProductUpdater.Model;
using ProductUpdater.Tools;
using Timer = System.Timers.Timer;

namespace ProductUpdater.Services.NotificationDispatchers
{
    public class NotificationDispatcher
    {
        private readonly INotifierProvider _notifierProvider;
        private readonly Dispatcher _notificationThreadDispatcher;
        private readonly TimeSpan _firstNotificationDelay;
        private readonly TimeSpan _checkInterval;
        private readonly TimeSpan _delayBetweenNotifications;
        private readonly IPeephole _peephole;
        /// <summary>
        /// This event is private and never set in this class, so Dispatch's WaitOne waits the full
        /// delay and returns false.
        /// </summary>
        private readonly ManualResetEvent _firstNotificationDelayTimer = new ManualResetEvent(false);
        private Timer _timer;
        private Scheduler _scheduler;

        public NotificationDispatcher(
            Dispatcher notificationThreadDispatcher,
            INotifierProvider notifierProvider,
            TimeSpan firstNotificationDelay,
            TimeSpan delayBetweenNotifications,
            Settings settings,
            IPeephole peephole)
        {

            _notificationThreadDispatcher = notificationThreadDispatcher;
            _notifierProvider = notifierProvider;
            _firstNotificationDelay = firstNotificationDelay;
            _delayBetweenNotifications = delayBetweenNotifications;
            _peephole = peephole;
            // With the default settings of 10 seconds shown and 0.2 minutes between products, the
            // check interval is 10 + 12 = 22 seconds.
            _checkInterval = TimeSpan.FromSeconds(settings.FakeUpdateTray.FakeUpdateTrayTimeShownInSec)+ TimeSpan.FromMinutes(settings.FakeUpdateTray.IntervalBetweenProductsInMinutes);
        }


        public void Dispatch()
        {
            // Dispatch blocks the calling thread for the whole first delay.
            if (_firstNotificationDelayTimer.WaitOne(_firstNotificationDelay))
                return;

            IterateNotificationLoop();
        }

        private void IterateNotificationLoop()
        {
            // Backdating by exactly the gap makes the provider's "more than the gap since last"
            // test pass at the first check, because a moment later the elapsed time already
            // exceeds it.
            _notifierProvider.UpdateLastNotificationTime(DateTime.Now - _delayBetweenNotifications);

            // The field keeps the Scheduler referenced for the dispatcher's lifetime; its callback
            // is wrapped by Sync.
            _scheduler = new Scheduler(_checkInterval,Sync(ShowNotificationIfNeeded));

            // This first check runs directly on the calling thread, not through the dispatcher.
            ShowNotificationIfNeeded();
        }

        private Action Sync(Action action)
        {
            return () =>
            {
                // BeginInvoke queues the action and returns at once, so the check runs on the
                // dispatcher's thread.
                _notificationThreadDispatcher.BeginInvoke(action);
            };
        }
       
        
        private void ShowNotificationIfNeeded()
        {
            _peephole?.WriteLine($"Check notifications for display...");

            var notifier = _notifierProvider.GetNextNotifier();
            if (notifier == null)
            {
                _peephole?.WriteLine("Nothing found\n");
            }

            if (notifier != null)
            {
                _peephole?.WriteLine($"{notifier.NotificationType} notification is ready");

                // The time is recorded after Notify returns, so a slow Notify shifts the start of
                // the next gap.
                notifier.Notify();

                var lastNotificationTime = DateTime.Now;
                _notifierProvider.UpdateLastNotificationTime(lastNotificationTime);

                _peephole?.WriteLine($"Last notification time is updated to {lastNotificationTime}\n");
            } 
        }
    }
}
