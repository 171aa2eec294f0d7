/*
 * Event with no data of its own; its nested SettedVariant pairs a string key with a string value,
 * both fixed at construction.
 */
namespace Analytics.Events.Common
{
    public class RollExperimentEvent : IEvent
    {
        public class SettedVariant
        {
            public SettedVariant(string key, string value)
            {
                Key = key;
                Value = value;
            }

            public string Key { get; }

            public string Value { get; }
        }
    }
}
