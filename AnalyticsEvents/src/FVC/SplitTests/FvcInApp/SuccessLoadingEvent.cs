/*
 * Event pairing a loading time in seconds, as a double, with a pack name; note that the
 * constructor takes the time first.
 */
namespace Analytics.Events.FVC.SplitTests.FvcInApp
{
    public class SuccessLoadingEvent : IEvent
    {
        public SuccessLoadingEvent(double loadingTimeInSeconds, string packName)
        {
            LoadingTimeInSeconds = loadingTimeInSeconds;
            PackName = packName;
        }

        public double LoadingTimeInSeconds { get; }

        public string PackName { get; }
    }
}
