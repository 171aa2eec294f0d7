/*
 * Immutable event holding one source string given to its constructor.
 */
namespace Analytics.Events.FVC
{
    public class MenuFieldsClickedEvent : IEvent
    {
        public string Source { get; }

        public MenuFieldsClickedEvent(string source)
        {
            Source = source;
        }
    }
}
