/*
 * Hands an event to each sender in list order and ORs their results; if none accepted it and the
 * flag is on, it throws NotSupportedException naming the event's type. Shutdown reaches only the
 * senders that also implement IApplicationShutdownHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Analytics
{
    /// <summary>
    /// Hands each event to every sender and passes the application shutdown on to the senders that wait for it.
    /// </summary>
    public class Analytics : IAnalytics, IApplicationShutdownHandler
    {
        private readonly bool _throwOnUnhandledEvent;
        private readonly List<IAnalyticsSender> _senders;

        public Analytics(bool throwOnUnhandledEvent, List<IAnalyticsSender> senders)
        {
            _throwOnUnhandledEvent = throwOnUnhandledEvent;
            _senders = senders;
        }

        public void HandleEvent(IEvent @event)
        {
            var handled = false;
            foreach (var sender in _senders)
            {
                // Uses |= rather than || so every later sender still receives the event after one
                // has accepted it.
                handled |= sender.Send(@event);
            }

            if (!handled && _throwOnUnhandledEvent)
            {
                throw new NotSupportedException($"No analytics sender handles {@event.GetType().FullName}");
            }
        }

        public void HandleApplicationShutdown()
        {
            foreach (var handler in _senders.OfType<IApplicationShutdownHandler>())
            {
                handler.HandleApplicationShutdown();
            }
        }
    }
}
