/*
 * An IEvent with no data; it can be told apart only by its type.
 */
namespace Analytics.Events.FAC
{
    public class InfinitePackFastSpringOneYearClickEvent : IEvent
    {
    }
}
