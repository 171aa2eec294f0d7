/*
 * Wraps reading the current DateTime behind an interface.
 */
using System;

namespace ProductUpdater.Services.NotificationDispatchers
{
    public interface ICurrentTimeProvider
    {
        DateTime GetCurrentDateTime();
    }
}
