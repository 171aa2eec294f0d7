/*
 * Round-robin search over notifiers sorted by descending NotificationType, with one cursor shared
 * by every search.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ProductUpdater.Services.NotificationDispatchers
{
    public class NotifierCircularQueue
    {
        private int _index;
        private readonly List<INotifier> _notifiers;

        public NotifierCircularQueue(IEnumerable<INotifier> notifiers)
        {
            _notifiers = notifiers.OrderByDescending(s => s.NotificationType).ToList();
        }

        /// <summary>
        /// Tests at most Count entries starting at the cursor, and moves the cursor past each entry
        /// tested, including a match. With three notifiers, the cursor at 1 and only entry 0
        /// matching, it tests 1, 2 and 0, returns 0 and leaves the cursor at 1. With no match the
        /// cursor ends where it began, and an empty list gives null.
        /// </summary>
        public INotifier GetNextNotifier(Func<INotifier, bool> predicate)
        {
            if (!_notifiers.Any())
                return null;

            INotifier notifier = null;
            var i = 0;

            do
            {
                i++;
                if (predicate(_notifiers[_index]))
                {
                    notifier = _notifiers[_index];
                }

                IncIndex();

            } while(notifier== null && i<_notifiers.Count);

            return notifier;

        }

        private void IncIndex()
        {
            _index++;
            if (_index == _notifiers.Count)
                _index = 0;
        }
    }
}
