/*
 * Same shape as the failure event: source, item type and variant string, set once at construction
 * and only readable afterwards.
 */
namespace Analytics.Events.FVC
{
    public class ItemAddedSuccessEvent : IEvent
    {
        public ItemAddedSuccessEvent(AddedItemSource source, AddedItemType type, string experimentVariant)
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
