/*
 * Names the two styles for listing pack features, numbered 0 and 1.
 */
namespace Monetization.Model
{
    public enum PackFeaturesStyle
    {
        Default = 0,
        MegaPack = 1
    }
}
