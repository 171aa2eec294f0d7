/*
 * Takes application activation, cross clicks and conversion progress as inputs, and raises
 * ShouldShow or ShouldHide in reply for a tray offer.
 */
namespace Monetization.Model
{
    using System;

    public interface ISpeedPackTrayOfferDisplayLogic
    {
        void ApplicationActivated();
        void ApplicationDeactivated();

        void UserClickedCross();
        void SetConversionProgress(double? value);

        event Action ShouldShow;
        event Action ShouldHide;
    }
}
