/*
 * Names the five offer designs, numbered explicitly from 0 to 4.
 */
namespace Monetization.Model
{
    public enum OfferDesign
    {
        Default = 0,
        NewGoldPack = 1,
        NewMegaPack = 2,
        AdvancedSubscription = 3,
        WeekAdvancedSubscription = 4,
    }
}
