/*
 * An IEvent with no fields, so its class alone identifies it.
 */
namespace Analytics.Events.FVC
{
    public class GoldPackBannerShowEvent : IEvent
    {
    }
}
