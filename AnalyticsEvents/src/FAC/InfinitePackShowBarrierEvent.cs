/*
 * An IEvent with no fields; only its type carries any meaning.
 */
namespace Analytics.Events.FAC
{
    public class InfinitePackShowBarrierEvent : IEvent
    {
    }
}
