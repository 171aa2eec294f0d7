/*
 * Accepts text one line at a time through WriteLine.
 */
namespace ProductUpdater.Tools
{
    public interface IPeephole
    {
        void WriteLine(string value);
    }
}
