/*
 * Notified of application shutdown; Analytics forwards the call to senders that implement it.
 */
namespace Analytics
{
    public interface IApplicationShutdownHandler
    {
        void HandleApplicationShutdown();
    }
}
