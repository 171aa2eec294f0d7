/*
 * Passes an action to Invoke to be run through the dispatcher.
 */
using System;

namespace ProductUpdater.Tools
{
    public interface IThreadDispatcher
    {
        void Invoke(Action action);
    }
}
