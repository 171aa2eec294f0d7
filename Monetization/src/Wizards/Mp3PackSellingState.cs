/*
 * An enum with no named members; only values cast from integers can occur.
 */
namespace Monetization.Wizards
{
    public enum Mp3PackSellingState
    {
    }
}
