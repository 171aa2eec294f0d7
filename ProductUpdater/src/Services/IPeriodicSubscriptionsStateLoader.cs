/*
 * Loads subscription state repeatedly between Start and Stop, reporting each loaded set of
 * subscriptions through an event.
 */
using System;
using System.Collections.Generic;
using ProductUpdater.Model;

namespace ProductUpdater.Services
{
    public interface IPeriodicSubscriptionsStateLoader
    {
        void Start();
        void Stop();
        /// <summary>
        /// Handlers receive the loaded subscriptions as a sequence.
        /// </summary>
        event Action<IEnumerable<Subscription>> SubscriptionsStateLoaded;
    }
}
