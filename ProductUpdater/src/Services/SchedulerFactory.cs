/*
 * Builds a Scheduler that repeats the given action every interval, behind ISchedulerFactory.
 */
using System;
using ProductUpdater.Tools;

namespace ProductUpdater.Services
{
    public class SchedulerFactory : ISchedulerFactory
    {
        public IScheduler CreateSchedulerFor(Action action, TimeSpan interval)
        {
            return new Scheduler(interval, action);
        }
    }
}
