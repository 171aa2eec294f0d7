/*
 * Each read of the property returns a new, unshared form-content builder.
 */
namespace Analytics.Google.DSL
{
    internal static class Build
    {
        public static FormUrlEncodedContentForGoogleAnalyticsBuilder HttpContentForGoogleAnalytics =>
            new FormUrlEncodedContentForGoogleAnalyticsBuilder();
    }
}
