namespace Monetization.ViewModels
{
	/// <summary>
	/// The charity popup shown inside an offer panel; the panel tells it whether it is visible.
	/// </summary>
	public class CharityPopupViewModel : ViewModelBase
	{
		private bool _isHostViewVisible;

		public bool IsHostViewVisible
		{
			get { return _isHostViewVisible; }
			set
			{
				_isHostViewVisible = value;
				OnPropertyChanged("IsHostViewVisible");
			}
		}
	}
}
