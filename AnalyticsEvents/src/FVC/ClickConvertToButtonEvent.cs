/*
 * Immutable event carrying one format string, fixed when it is created.
 */
namespace Analytics.Events.FVC
{
    public class ClickConvertToButtonEvent : IEvent
    {
        public string Format { get; }

        public ClickConvertToButtonEvent(string format)
        {
            Format = format;
        }
    }
}
