/*
 * Event pairing a status string with an elapsed TimeSpan; both are stored as given and fixed at
 * construction.
 */
using System;

namespace Analytics.Events.FVC
{
    public class PayabilityRateDeterminationEvent : IEvent
    {
        public PayabilityRateDeterminationEvent(string status, TimeSpan elapsed)
        {
            Status = status;
            Elapsed = elapsed;
        }

        public string Status { get; }

        public TimeSpan Elapsed { get; }
    }
}
