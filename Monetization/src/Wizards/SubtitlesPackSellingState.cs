/*
 * An enum with no named members; its values can come only from integer casts.
 */
namespace Monetization.Wizards
{
    public enum SubtitlesPackSellingState
    {
    }
}
