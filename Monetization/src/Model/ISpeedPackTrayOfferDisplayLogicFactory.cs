/*
 * Contract for creating new instances of the tray offer display logic.
 */
namespace Monetization.Model
{
    public interface ISpeedPackTrayOfferDisplayLogicFactory
    {
        ISpeedPackTrayOfferDisplayLogic CreateInstance();
    }
}
