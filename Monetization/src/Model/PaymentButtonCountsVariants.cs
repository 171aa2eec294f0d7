/*
 * Chooses between showing one or two payment buttons, numbered 0 and 1.
 */
namespace Monetization.Model
{
    public enum PaymentButtonCountsVariants
    {
        OneButton = 0,
        TwoButtons = 1
    }
}
