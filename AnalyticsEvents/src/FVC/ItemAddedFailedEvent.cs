/*
 * Immutable event recording where an item came from, its type and the experiment variant string,
 * all fixed by the constructor.
 */
namespace Analytics.Events.FVC
{
    public class ItemAddedFailedEvent : IEvent
    {
        public ItemAddedFailedEvent(AddedItemSource source, AddedItemType type, string experimentVariant)
        {
            Source = source;
            Type = type;
            ExperimentVariant = experimentVariant;
        }

        public AddedItemSource Source { get; }

        public AddedItemType Type { get; }

        public string ExperimentVariant { get; }
    }
}
