/*
 * Gives view models one helper that raises PropertyChanged for a named property when anyone has
 * subscribed.
 */
using System.ComponentModel;

namespace Monetization.ViewModels
{
	public abstract class ViewModelBase : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}
	}

}
