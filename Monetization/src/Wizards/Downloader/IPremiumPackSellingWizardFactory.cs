/*
 * Creates a premium pack selling wizard for the purchase form source it is given.
 */
namespace Monetization.Wizards.Downloader
{
    public interface IPremiumPackSellingWizardFactory
    {
        IPremiumPackSellingWizard CreateInstance(FvdPremiumPackPurchaseFormSource purchaseFormSource);
    }
}
