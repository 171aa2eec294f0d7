/*
 * How offer prices are shown: Default or Simplified, stored as 0 and 1.
 */
namespace Monetization.Model
{
    public enum OfferPricesViewType
    {
        Default = 0,
        Simplified = 1
    }
}
