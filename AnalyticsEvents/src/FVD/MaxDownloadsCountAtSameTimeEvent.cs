/*
 * Immutable event carrying one integer count, fixed when it is created.
 */
namespace Analytics.Events.FVD
{
    public class MaxDownloadsCountAtSameTimeEvent : IEvent
    {
        public MaxDownloadsCountAtSameTimeEvent(int count)
        {
            Count = count;
        }

        public int Count { get;}
    }
}
