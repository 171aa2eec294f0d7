/*
 * Field-less marker event identified solely by its type when dispatched.
 */
namespace Analytics.Events.FVC
{
    public class ConvertationWindowMinimizeEvent : IEvent
    {
    }
}
