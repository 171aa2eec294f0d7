/*
 * Read-only offer description: current and previous price, product, pack, type, currency and
 * coupon.
 */
namespace Monetization.Payments
{
    public interface IOffer
    {
        double Price { get; }
        double PreviousPrice { get; }
        Products Product { get; }
        PackType Pack { get; }
        OfferType Type { get; }
        Currency Currency { get; }
        string Coupon { get; }
    }
}
