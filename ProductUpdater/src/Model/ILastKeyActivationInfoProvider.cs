/*
 * Supplies the time of the last key activation, or null when none is available.
 */
using System;

namespace ProductUpdater.Model
{
    public interface ILastKeyActivationInfoProvider
    {
        DateTime? GetLastKeyActivationTime();
    }
}
