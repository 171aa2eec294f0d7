/*
 * Empty marker for analytics events; Analytics names an unhandled event by its runtime type.
 */
namespace Analytics
{
    public interface IEvent
    {
    }
}
