/*
 * Marker event without data; only its type carries meaning to a sender.
 */
namespace Analytics.Events.FVC
{
    public class ConvertationWindowLostFocusEvent : IEvent
    {
    }
}
