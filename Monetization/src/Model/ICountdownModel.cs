/*
 * Contract for a countdown that is started and stopped and reports each new TimeSpan through an
 * event.
 */
namespace Monetization.Model
{
    using System;

    public interface ICountdownModel
    {
        void StartCountdown();
        void StopCountdown();
        event Action<TimeSpan> CountdownTimeChanged;
    }
}
