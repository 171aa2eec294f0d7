/*
 * Empty interface which, unlike its sibling view model contracts, does not extend
 * IViewModelWithVisibility.
 */
namespace Monetization.ViewModels
{
	public interface IPackStateViewModel
	{
	}
}
