/*
 * An IEvent with no fields; only its type carries any meaning.
 */
namespace Analytics.Events.FVC
{
    public class RemoveBrandingFastSpringUnlimitedClickEvent : IEvent
    {
    }
}
