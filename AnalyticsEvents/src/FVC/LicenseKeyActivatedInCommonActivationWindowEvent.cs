/*
 * Event carrying the application short name as a string, stored as given with no null or empty
 * check.
 */
namespace Analytics.Events.FVC
{
    public class LicenseKeyActivatedInCommonActivationWindowEvent : IEvent
    {
        public LicenseKeyActivatedInCommonActivationWindowEvent(string applicationShortName)
        {
            ApplicationShortName = applicationShortName;
        }

        public string ApplicationShortName { get; }
    }
}
