/*
 * Enum declaring no members, so any value of it is an unnamed integer.
 */
namespace Analytics.Events.FVC
{
    public enum AddedItemSource
    {
    }
}
