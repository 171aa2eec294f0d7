/*
 * Creates a gold pack selling wizard for the purchase form source it is given.
 */
namespace Monetization.Wizards.GoldPack
{
    public interface IGoldPackSellingWizardFactory
    {
        IGoldPackSellingWizard CreateInstance(GoldPackPurchaseFormSource purchaseFormSource);
    }
}
