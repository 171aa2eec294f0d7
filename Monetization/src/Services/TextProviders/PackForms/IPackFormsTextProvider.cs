namespace Monetization.Services.TextProviders.PackForms
{
    /// <summary>
    /// The texts of a pack's purchase form. Supplied by the library's caller.
    /// </summary>
    public interface IPackFormsTextProvider
    {
        string PurchaseHeader { get; }
        string PurchaseBodyTopText { get; }
        string PurchaseBodyDescriptionText { get; }
        string PurchaseBodyAdditionalDescriptionText { get; }
        string PayPalButtonText { get; }
        string FastspringButtonText { get; }
    }
}
