/*
 * Downloads the subscriptions URL through the HTTP client, deserializes the JSON into a list of
 * Subscription and raises SubscriptionsStateLoaded with that list. Start creates a recurring
 * scheduler that runs Load and also runs one Load at once on the thread pool. Stop sets a volatile
 * flag and stops the scheduler.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Common.Tools.Web;
using Newtonsoft.Json;
using ProductUpdater.Model;
using ProductUpdater.Tools;

namespace ProductUpdater.Services
{
    /// <summary>
    /// Loads the user's subscriptions, a JSON array of Subscription, once at Start and then every
    /// interval until Stop.
    /// </summary>
    public class PeriodicSubscriptionsStateLoader : IPeriodicSubscriptionsStateLoader
    {
        private readonly IHttpClient _httpClient;
        private readonly string _subscriptionsUrl;
        private readonly ISchedulerFactory _schedulerFactory;
        private readonly TimeSpan _interval;
        private IScheduler _scheduler;
        /// <summary>
        /// Volatile because Load reads it on pool and timer threads while Stop writes it from the
        /// caller's thread.
        /// </summary>
        private volatile bool _stopped;

        public PeriodicSubscriptionsStateLoader(IHttpClient httpClient, string subscriptionsUrl, ISchedulerFactory schedulerFactory, TimeSpan interval)
        {
            _httpClient = httpClient;
            _subscriptionsUrl = subscriptionsUrl;
            _schedulerFactory = schedulerFactory;
            _interval = interval;
        }

        public event Action<IEnumerable<Subscription>> SubscriptionsStateLoaded;

        public void Start()
        {
            _stopped = false;
            _scheduler = _schedulerFactory.CreateSchedulerFor(Load, _interval);
            Task.Run(Load);
        }

        public void Stop()
        {
            _stopped = true;
            _scheduler?.Stop();
        }

        private void Load()
        {
            // Blocks the running thread until the download ends; a failed request surfaces through
            // Result as an AggregateException.
            var json = _httpClient.GetStringAsync(_subscriptionsUrl).Result;
            // Checked after the download, so a response that arrives after Stop raises no event.
            if (!_stopped)
            {
                SubscriptionsStateLoaded?.Invoke(JsonConvert.DeserializeObject<List<Subscription>>(json));
            }
        }
    }
}
