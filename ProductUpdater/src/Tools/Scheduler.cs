using System;
using System.Timers;

namespace ProductUpdater.Tools
{
    /// <summary>
    /// Runs its action on a pool thread every interval, starting one interval after construction.
    /// </summary>
    public class Scheduler : IScheduler
    {
        private readonly Timer _timer;

        public Scheduler(TimeSpan interval, Action action)
        {
            _timer = new Timer(interval.TotalMilliseconds) { AutoReset = true };
            _timer.Elapsed += (sender, args) => action();
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
        }
    }
}
