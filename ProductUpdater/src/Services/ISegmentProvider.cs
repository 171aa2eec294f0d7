/*
 * Returns the name of the current segment as a string.
 */
namespace ProductUpdater.Services
{
    public interface ISegmentProvider
    {
        string GetSegmentName();
    }
}
