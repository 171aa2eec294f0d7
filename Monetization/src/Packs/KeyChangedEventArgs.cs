/*
 * Event data carrying one key string, set once in the constructor.
 */
using System;

namespace Monetization.Packs
{
    public class KeyChangedEventArgs : EventArgs
    {
        public KeyChangedEventArgs(string key)
        {
            Key = key;
        }

        public string Key { get; }
    }
}
