/*
 * Contract shared by result handlers that react to a close action.
 */
namespace Monetization.ResultHandlers
{
    public interface ICloseHandler
    {
        void HandleClose();
    }
}
