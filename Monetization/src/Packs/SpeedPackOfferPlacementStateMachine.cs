namespace Monetization.Packs
{
    /// <summary>
    /// Holds only the Placement type that ISpeedPackOfferPlacementStateMachine names.
    /// </summary>
    public class SpeedPackOfferPlacementStateMachine
    {
        public enum Placement
        {
        }
    }
}
