/*
 * Exposes when an event was created; it does not extend IEvent.
 */
using System;

namespace Analytics.Events
{
    public interface IEventWithCreationDateTime
    {
        DateTime CreationDateTime { get; }
    }
}
