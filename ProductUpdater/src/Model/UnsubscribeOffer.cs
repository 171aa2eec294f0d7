/*
 * Shows a sale popup to users whose subscriptions were all cancelled, up to a maximum number of
 * displays. On the first run, with the counter at 0, it starts a periodic subscription loader.
 * When a load reports a non-empty set in which every subscription was cancelled by the user, it
 * stops the loader and shows the popup through the thread dispatcher. On later runs below the cap,
 * if no key was activated since the last display, it waits the configured delay and then shows the
 * popup. Each display increments the counter and records its time, and analytics failures are
 * ignored.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Analytics;
using Monetization.Payments;
using ProductUpdater.Services;
using ProductUpdater.Tools;
using ProductUpdater.ViewModels;
using ProductUpdater.Views;

namespace ProductUpdater.Model
{
    public class UnsubscribeOffer
    {
        private readonly IUnsubscribeOfferViewFactory _unsubscribeOfferViewFactory;
        private readonly IPeriodicSubscriptionsStateLoader _periodicSubscriptionsStateLoader;
        private readonly IOfferCurrencyProvider _offerCurrencyProvider;
        private readonly IKiosk _kiosk;
        private readonly IAnalytics _analytics;
        private readonly IThreadDispatcher _threadDispatcher;
        private readonly ICounter _displayNumberCounter;
        private readonly int _maximumNumberOfDisplay;
        private readonly ILastDisplayTimeInfoProvider _lastDisplayTimeInfoProvider;
        private readonly ILastKeyActivationInfoProvider _lastKeyActivationInfoProvider;
        private readonly ISleeper _sleeper;
        private readonly TimeSpan _delayBeforeRepeatedDisplay;
        private readonly string _productCategory = "Super sale popup";

        public UnsubscribeOffer(IUnsubscribeOfferViewFactory unsubscribeOfferViewFactory, IPeriodicSubscriptionsStateLoader periodicSubscriptionsStateLoader,
             IOfferCurrencyProvider offerCurrencyProvider, IKiosk kiosk, IAnalytics analytics, IThreadDispatcher threadDispatcher, ICounter displayNumberCounter, 
             int maximumNumberOfDisplay, ILastDisplayTimeInfoProvider lastDisplayTimeInfoProvider, ILastKeyActivationInfoProvider lastKeyActivationInfoProvider,
             ISleeper sleeper, TimeSpan delayBeforeRepeatedDisplay)
        {
            _unsubscribeOfferViewFactory = unsubscribeOfferViewFactory;
            _periodicSubscriptionsStateLoader = periodicSubscriptionsStateLoader;
            _offerCurrencyProvider = offerCurrencyProvider;
            _kiosk = kiosk;
            _analytics = analytics;
            _threadDispatcher = threadDispatcher;
            _displayNumberCounter = displayNumberCounter;
            _maximumNumberOfDisplay = maximumNumberOfDisplay;
            _lastDisplayTimeInfoProvider = lastDisplayTimeInfoProvider;
            _lastKeyActivationInfoProvider = lastKeyActivationInfoProvider;
            _sleeper = sleeper;
            _delayBeforeRepeatedDisplay = delayBeforeRepeatedDisplay;

            // Subscribed once in the constructor and never removed; it only fires after Run has
            // started the loader.
            _periodicSubscriptionsStateLoader.SubscriptionsStateLoaded += 
                subscriptions =>
                {
                    // Materializes the sequence once so the Any and All checks below do not
                    // enumerate it twice.
                    var collection = subscriptions as Subscription[] ?? subscriptions.ToArray();
                    // Needed because All is true for an empty set; without this check, having no
                    // subscriptions would show the offer.
                    if (collection.Any())
                    {
                        if (collection.All(subs => subs.IsCanceledByUser))
                        {
                             // Stops the loader before showing, so later loads cannot show the
                             // offer a second time.
                             _periodicSubscriptionsStateLoader.Stop();
                            threadDispatcher.Invoke(ShowOffer);
                        }
                    }
                };
        }

        public Task Run()
        {
            // Examples with a cap of 3: counter 0 starts the loader; counter 1 or 2 takes the
            // delayed path; counter 3 does nothing. With a cap of 0 and counter 0, both branches
            // are false and nothing happens.
            if (_displayNumberCounter.Value == 0 && _maximumNumberOfDisplay > 0)
            {
                _periodicSubscriptionsStateLoader.Start();

            }
            else if (_displayNumberCounter.Value < _maximumNumberOfDisplay && !HasUserActivatedAnyKeySinceLastDisplayTime())
            {
                // ContinueWith with no options runs after any completion of the sleep task,
                // including a faulted or cancelled one, and the popup is then marshalled to the
                // dispatcher thread.
                return _sleeper.Sleep(_delayBeforeRepeatedDisplay).ContinueWith(t => _threadDispatcher.Invoke(ShowOffer));
            }

            // In the loader branch the popup appears later through the event, so this task does
            // not track it.
            return  Task.Factory.StartNew(() => { });      
        }

        private bool HasUserActivatedAnyKeySinceLastDisplayTime()
        {
            var displayTime = _lastDisplayTimeInfoProvider.GetLastDisplayTime();
            var lastKeyActivationTime = _lastKeyActivationInfoProvider.GetLastKeyActivationTime();

            // If either time is unknown, this counts as no activation, so a repeat display is
            // allowed.
            if (!displayTime.HasValue || !lastKeyActivationTime.HasValue)
            {
                return false;
            }

            // Only a strictly later activation blocks a repeat display.
            return lastKeyActivationTime > displayTime;
        }

        private void ShowOffer()
        {
            var viewModel = new UnsubscribeOfferViewModel(_offerCurrencyProvider);
            var view = _unsubscribeOfferViewFactory.CreateOfferView();
            
            view.DataContext = viewModel;

            // Accepting only records the click and places the order; it does not close the view.
            viewModel.OfferAccepted += Accept;
            // Declared as null first so the lambda can refer to itself and unsubscribe on the
            // first close.
            Action closeClickedHandler = null;
            closeClickedHandler = () =>
            {
                SendStatisticsIfNeeded("close_supersale_popup");
                viewModel.CloseClicked -= closeClickedHandler;
                view.Close();
            };
            viewModel.CloseClicked += closeClickedHandler;

            SendStatisticsIfNeeded("show_supersale_popup");

            // Recorded at display time, so the next Run compares against this count and timestamp.
            _displayNumberCounter.Increase();
            _lastDisplayTimeInfoProvider.SetLastDisplayTime();
            view.Show();
        }

        private void Accept()
        {
            SendStatisticsIfNeeded("click_supersale_popup");
            _kiosk.OrderUnsubscribeOffer();
        }

        private void SendStatisticsIfNeeded(string eventName)
        {
            // Exceptions from analytics are discarded so that a failed send never interrupts
            // showing, closing or ordering.
            try
            {
                _analytics.HandleEvent(new Analytics.Events.ProductUpdater.CustomProductUpdaterEvent(_productCategory, eventName));
            }
            catch (Exception)
            {
            }
        }
    }
}
