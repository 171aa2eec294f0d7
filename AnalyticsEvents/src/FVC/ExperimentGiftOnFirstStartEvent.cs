/*
 * Immutable event carrying one experiment variant string, given when it is constructed.
 */
namespace Analytics.Events.FVC
{
    public class ExperimentGiftOnFirstStartEvent : IEvent
    {
        public ExperimentGiftOnFirstStartEvent(string variant)
        {
            Variant = variant;
        }

        public string Variant { get; }
    }
}
