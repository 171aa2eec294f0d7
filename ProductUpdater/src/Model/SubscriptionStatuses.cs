/*
 * The two states a subscription can be in: active or inactive.
 */
namespace ProductUpdater.Model
{
    public enum SubscriptionStatuses
    {
        Active,
        Inactive
    }
}
