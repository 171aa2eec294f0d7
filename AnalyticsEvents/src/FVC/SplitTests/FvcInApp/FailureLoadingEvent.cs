/*
 * Event carrying a pack name string, stored as given and read-only afterwards.
 */
namespace Analytics.Events.FVC.SplitTests.FvcInApp
{
    public class FailureLoadingEvent : IEvent
    {
        public FailureLoadingEvent(string packName)
        {
            PackName = packName;
        }

        public string PackName { get; }
    }
}
