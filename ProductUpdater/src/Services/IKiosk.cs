/*
 * Exposes a single operation that orders the unsubscribe offer.
 */
using ProductUpdater.Model;

namespace ProductUpdater.Services
{
    public interface IKiosk
    {
        void OrderUnsubscribeOffer();
    }
}
