/*
 * Names three pack combinations for a super sale, numbered 0 to 2.
 */
namespace Monetization.Model.FVC
{
    public enum SuperSalePacksSet
    {
        GoldBrandingPremium = 0,
        PremiumSubtitles = 1,
        GoldSubtitlesPremium = 2
    }
}
