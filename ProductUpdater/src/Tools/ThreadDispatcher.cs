using System;
using System.Windows.Threading;

namespace ProductUpdater.Tools
{
    /// <summary>
    /// Runs actions on the WPF dispatcher's thread and waits for them.
    /// </summary>
    public class ThreadDispatcher : IThreadDispatcher
    {
        private readonly Dispatcher _dispatcher;

        public ThreadDispatcher(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public void Invoke(Action action)
        {
            _dispatcher.Invoke(action);
        }
    }
}
