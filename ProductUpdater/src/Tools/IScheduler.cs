/*
 * A recurring job that can be stopped; Stop is its only member.
 */
namespace ProductUpdater.Tools
{
    public interface IScheduler
    {
        void Stop();
    }
}
