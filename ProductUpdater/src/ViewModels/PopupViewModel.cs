using System;
using System.Threading.Tasks;
using Monetization.ViewModels;

namespace ProductUpdater.ViewModels
{
    /// <summary>
    /// A popup whose view is shown and hidden through IsVisible.
    /// </summary>
    public abstract class PopupViewModel : ViewModelBase
    {
        private bool _isVisible;

        public bool IsVisible
        {
            get { return _isVisible; }
            private set
            {
                _isVisible = value;
                OnPropertyChanged(nameof(IsVisible));
            }
        }

        /// <summary>
        /// Shows the popup and hides it again once timeShown has passed, if it is still shown.
        /// </summary>
        protected void ShowFor(TimeSpan timeShown)
        {
            IsVisible = true;
            Task.Delay(timeShown).ContinueWith(t =>
            {
                if (IsVisible)
                {
                    Hide();
                }
            });
        }

        protected virtual void Hide()
        {
            IsVisible = false;
        }
    }
}
