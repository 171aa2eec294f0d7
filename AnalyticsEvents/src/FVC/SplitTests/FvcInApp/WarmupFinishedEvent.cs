/*
 * Event carrying one loading time in seconds as a double, stored as given without any range check.
 */
namespace Analytics.Events.FVC.SplitTests.FvcInApp
{
    public class WarmupFinishedEvent : IEvent
    {
        public WarmupFinishedEvent(double loadingTimeInSeconds)
        {
            LoadingTimeInSeconds = loadingTimeInSeconds;
        }

        public double LoadingTimeInSeconds { get; }
    }
}
