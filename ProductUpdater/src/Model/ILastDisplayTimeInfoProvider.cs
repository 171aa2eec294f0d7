/*
 * Reads the last display time, null when none is available, and records a new one.
 */
using System;

namespace ProductUpdater.Model
{
    public interface ILastDisplayTimeInfoProvider
    {
        DateTime? GetLastDisplayTime();
        void SetLastDisplayTime();
    }
}
