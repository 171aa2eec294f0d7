/*
 * Data-less marker event; a sender tells it apart only by type.
 */
namespace Analytics.Events.FVC
{
    public class CloseSessionEvent : IEvent
    {
    }
}
