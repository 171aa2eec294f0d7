/*
 * Tracks where the speed pack offer is placed, changed by clicks on the conversion window, the
 * tray offer or the help menu.
 */
namespace Monetization.Packs
{
    public interface ISpeedPackOfferPlacementStateMachine
    {
        SpeedPackOfferPlacementStateMachine.Placement CurrentPlacement { get; }

        void HandleButtonOnConversionWindowClicked();
        void HandleButtonOnTrayOfferClicked();
        void HandleHelpMenuButtonClicked();
    }
}
