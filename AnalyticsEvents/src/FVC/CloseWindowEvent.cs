/*
 * Immutable event that carries one name string, supplied when it is built.
 */
namespace Analytics.Events.FVC
{
    public class CloseWindowEvent : IEvent
    {
        public CloseWindowEvent(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
