/*
 * Declares an empty IEvent class; only its type distinguishes this event.
 */
namespace Analytics.Events.FVC
{
    public class GoldPackBannerInstallClickedEvent : IEvent
    {
    }
}
