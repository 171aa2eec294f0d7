/*
 * Holds one flag, AllowedSendToServer, fixed at construction and never changed afterwards.
 */
namespace Analytics.AnalyticsProperties
{
    public class AnalyticsProperties
    {
        public AnalyticsProperties(bool allowedSendToServer)
        {
            AllowedSendToServer = allowedSendToServer;
        }

        public bool AllowedSendToServer { get; }
    }
}
