/*
 * Names the two designs a discount offer can use, numbered 0 and 1.
 */
namespace Monetization.Model
{
    public enum DiscountOfferDesign
    {
        Default = 0,
        WithTimer = 1
    }
}
