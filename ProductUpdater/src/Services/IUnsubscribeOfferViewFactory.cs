/*
 * Creates the IView that presents the unsubscribe offer.
 */
using ProductUpdater.Views;

namespace ProductUpdater.Services
{
    public interface IUnsubscribeOfferViewFactory
    {
        IView CreateOfferView();
    }
}
