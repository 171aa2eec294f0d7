/*
 * Event carrying a pack name string, fixed in the constructor and never changed.
 */
namespace Analytics.Events.FVC.SplitTests.FvcInApp
{
    public class StartLoadingEvent : IEvent
    {
        public StartLoadingEvent(string packName)
        {
            PackName = packName;
        }

        public string PackName { get; }
    }
}
