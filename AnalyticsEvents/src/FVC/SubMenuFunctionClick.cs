/*
 * Immutable event with one source string supplied to its constructor.
 */
namespace Analytics.Events.FVC
{
    public class SubMenuFunctionClick : IEvent
    {
        public string Source { get; }

        public SubMenuFunctionClick(string source)
        {
            Source = source;
        }
    }
}
