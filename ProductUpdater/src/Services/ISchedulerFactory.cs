/*
 * Builds an IScheduler that runs the given action at the given interval.
 */
using System;
using ProductUpdater.Tools;

namespace ProductUpdater.Services
{
    public interface ISchedulerFactory
    {
        IScheduler CreateSchedulerFor(Action action, TimeSpan interval);
    }
}
