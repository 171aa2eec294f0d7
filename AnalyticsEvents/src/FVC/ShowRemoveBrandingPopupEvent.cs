/*
 * Carries no data, so only its type distinguishes it from other events.
 */
namespace Analytics.Events.FVC
{
    public class ShowRemoveBrandingPopupEvent : IEvent
    {
    }
}
