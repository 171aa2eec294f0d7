/*
 * Discount offer view model contract; adds nothing beyond the settable IsVisible flag.
 */
namespace Monetization.ViewModels
{
	public interface IDiscountOfferViewModel : IViewModelWithVisibility
	{
	}
}
