/*
 * Receives the results of an already-have-key dialog: key edits, accept, cancel and reactivation.
 */
namespace Monetization.ResultHandlers
{
    public interface IAlreadyHaveKeyResultHandler
    {
        void HandleKeyChanged(string key);
        void HandleEnteredKeyAccept(string key);
        void HandleCancel();
        void HandleReactivateKey(string key);
    }
}
