/*
 * Runs the given action, with or without one argument, on the WPF dispatcher of
 * Application.Current. BeginInvoke starts a background delegate that blocks in Dispatcher.Invoke,
 * so Execute returns before the action runs.
 */
using System;
using System.Windows;
using Common.Tools;

namespace Monetization.Packs
{
    public class AsyncExecutor : IExecutor
    {
        public void Execute(Action action)
        {
            new Action(() =>
            {
                Application.Current.Dispatcher.Invoke(action);
            }).BeginInvoke(null, null);
        }

        public void Execute(Action<object> action, object parameter)
        {
            new Action<object>((p) =>
            {
                Application.Current.Dispatcher.Invoke(action, p);
            }).BeginInvoke(parameter, null, null);
        }
    }
}
