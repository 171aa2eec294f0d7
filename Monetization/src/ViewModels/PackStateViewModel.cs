/*
 * Hosts three content view models, for the offer, the discount offer and key entry, and switches
 * between them by hiding all before showing the chosen one. The three are assigned through
 * properties after construction, and any of them may be null. Title and offer design are read from
 * the providers on every access. Closing hides every child before raising CloseClicked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common.Commands;
using Monetization.Model;
using Monetization.Services.DesignProviders;
using Monetization.Services.TextProviders.PackForms;

namespace Monetization.ViewModels
{
	public class PackStateViewModel : ViewModelBase, IPackStateViewModel
	{
		private readonly IPackFormsTextProvider _textProvider;
		private readonly IOfferDesignProvider _offerDesignProvider;

		private DelegateCommand _closeCommand;

		private bool _isEnabled = true;

		public PackStateViewModel(IPackFormsTextProvider textProvider, IOfferDesignProvider offerDesignProvider)
		{
			_textProvider = textProvider;
			_offerDesignProvider = offerDesignProvider;
		}

		public string Title => _textProvider.PurchaseHeader;

		public OfferDesign OfferDesign => _offerDesignProvider.GetOfferDesign();

		public IOfferViewModel OfferViewModel { get; set; }
		public IDiscountOfferViewModel DiscountOfferViewModel { get; set; }
		public IEnterKeyViewModel EnterKeyViewModel { get; set; }

		public bool IsEnabled
		{
			get { return _isEnabled; }
			set
			{
				_isEnabled = value;
				OnPropertyChanged(nameof(IsEnabled));
			}
		}

		/// <summary>
		/// Created on first read and reused afterwards.
		/// </summary>
		public ICommand CloseCommand => _closeCommand ?? (_closeCommand = new DelegateCommand(ExecuteCloseCommand));

		//hack: to avoid animal picture flickering on notification switching between images paid/unpaid
		public bool IsAnimalVisible => DiscountOfferViewModel != null && DiscountOfferViewModel.IsVisible;
  
		public void SwitchTo(IViewModelWithVisibility viewModel)
		{
			// Membership is checked against the current three properties, so the target must be
			// assigned to one of them before switching.
			if (!ContentViewModels.Contains(viewModel))
				throw new ArgumentException("This view model does not contain view model to switch");
			HideViewModels(ContentViewModels);
			viewModel.IsVisible = true;
			// IsAnimalVisible and Title are computed, so their changes are raised by hand after
			// the switch.
			OnPropertyChanged(nameof(IsAnimalVisible));
			OnPropertyChanged(nameof(Title));
		}

		public event Action CloseClicked;

		#region Privates

		private IEnumerable<IViewModelWithVisibility> ContentViewModels
		{
			get
			{
				// Built anew on each read; it holds nulls for unassigned children, which
				// HideViewModels skips.
				return new IViewModelWithVisibility[] {OfferViewModel, DiscountOfferViewModel, EnterKeyViewModel};
			}
		}

		private void ExecuteCloseCommand()
		{
			HideViewModels(ContentViewModels);
			CloseClicked?.Invoke();
		}

		private void HideViewModels(IEnumerable<IViewModelWithVisibility> viewModels)
		{
			foreach (var viewModel in viewModels.Where(v => v != null))
			{
				viewModel.IsVisible = false;
			}
		}

		#endregion
	}
}
