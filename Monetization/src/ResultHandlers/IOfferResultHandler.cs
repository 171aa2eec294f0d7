/*
 * Empty interface; it declares no members for implementers to provide.
 */
namespace Monetization.ResultHandlers
{
    public interface IOfferResultHandler
    {
    }
}
