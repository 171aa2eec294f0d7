/*
 * Contract for running an action repeatedly at a given interval until Stop is called.
 */
namespace Monetization.Model
{
    using System;

    public interface IPeriodicScheduler
    {
        void Start(TimeSpan interval, Action action);
        void Stop();
    }
}
