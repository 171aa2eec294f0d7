/*
 * OpenUri takes no argument, so the target address comes from the implementation.
 */
namespace ProductUpdater.Tools
{
    public interface IUrlOpener
    {
        void OpenUri();
    }
}
