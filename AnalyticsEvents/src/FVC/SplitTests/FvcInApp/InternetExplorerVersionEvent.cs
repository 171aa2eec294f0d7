/*
 * Event carrying a System.Version; the reference is stored as given, so null is not rejected.
 */
using System;

namespace Analytics.Events.FVC.SplitTests.FvcInApp
{
    public class InternetExplorerVersionEvent : IEvent
    {
        public InternetExplorerVersionEvent(Version version)
        {
            Version = version;
        }

        public Version Version { get; }
    }
}
