/*
 * Handles a gift screen being shown and the user continuing.
 */
namespace Monetization.ResultHandlers
{
    public interface IGiftHandler
    {
        void HandleContinue();
        void HandleShown();
    }
}
