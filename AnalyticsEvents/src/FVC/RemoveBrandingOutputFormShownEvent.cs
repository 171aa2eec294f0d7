/*
 * Empty event class; dispatch relies on its type alone.
 */
namespace Analytics.Events.FVC
{
    public class RemoveBrandingOutputFormShownEvent : IEvent
    {
    }
}
