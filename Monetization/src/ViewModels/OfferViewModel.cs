/*
 * Presents a set of purchase offers of distinct types, tracks the selected one and turns payment
 * button clicks into events that carry that offer. The constructor validates the offers, picks the
 * price layout and copies texts from the two providers. Making the view visible reselects the
 * Extended offer, so an Extended offer must be present. Visibility also drives the busy flag and
 * the charity popup's host visibility.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Common.Commands;
using Monetization.Payments;
using Monetization.Model;
using Monetization.Services.TextProviders.PackForms;
using Monetization.Services.TextProviders.PackFeatures;

namespace Monetization.ViewModels
{
	public class OfferViewModel : ViewModelBase, IOfferViewModel
	{
		public PaymentButtonCountsVariants PaymentButtonCountsVariant { get; } = PaymentButtonCountsVariants.TwoButtons;

		public OfferViewModel(IEnumerable<IOffer> offers, IPackFormsTextProvider formsTextProvider, IPackFeaturesTextProvider featuresTextProvider, CharityPopupViewModel charityPopupViewModel)
		{
			if (offers == null)
				throw new ArgumentNullException(nameof(offers));

			CharityPopupViewModel = charityPopupViewModel;

			// Materializes the sequence once, so the checks below don't enumerate it again.
			var offersArray = offers as IOffer[] ?? offers.ToArray();

			// Selection looks offers up by type, so two offers of the same type are rejected.
			bool offersHaveDistinctTypes = offersArray.Select(o => o.Type).Distinct().Count() == offersArray.Length;
			if (!offersHaveDistinctTypes)
				throw new ArgumentException("Offers should have distinct types");
            
			// Exactly three offers switch to the simplified price layout; any other count, zero
			// included, uses the default one.
			OfferPricesViewType = offersArray.Length == 3 ? OfferPricesViewType.Simplified : OfferPricesViewType.Default;

			Offers = offersArray;
			// This is null when no Extended offer exists, but the visibility assignment below then
			// selects with First and throws instead.
			SelectedOffer = Offers.FirstOrDefault(o => o.Type == OfferType.Extended);
			// Runs the IsVisible setter, which also dereferences the charity popup view model, so
			// it must not be null.
			IsVisible = true;
			TitleLabelText = formsTextProvider.PurchaseBodyTopText;
			DescriptionLabelText = formsTextProvider.PurchaseBodyDescriptionText;
			AdditionalDescriptionLabelText = formsTextProvider.PurchaseBodyAdditionalDescriptionText;
			PayPalButtonText = formsTextProvider.PayPalButtonText;
			FastspringButtonText = formsTextProvider.FastspringButtonText;
			ExtraFeaturesTitleLabelText = featuresTextProvider.ExtraFeaturesTitle;
			PackFeatures = featuresTextProvider.PackFeatures;
		}

		public ICommand PayPalCommand => new DelegateCommand(PayPalCommandExecute);
		public ICommand FastSpringCommand => new DelegateCommand(FastSpringCommandExecute);
		public ICommand AlreadyHaveKeyCommand => new DelegateCommand(AlreadyHaveKeyCommandExecute);
		public OfferPricesViewType OfferPricesViewType { get; }
		public CharityPopupViewModel CharityPopupViewModel { get; }
		public string TitleLabelText { get; }
		public string DescriptionLabelText { get; }
		public string AdditionalDescriptionLabelText { get; }
		public string ExtraFeaturesTitleLabelText { get; }
		public string PayPalButtonText { get; }
		public string FastspringButtonText { get; }
		public IEnumerable<IOffer> Offers { get; }
		public IOffer SelectedOffer { get; private set; }

		public OfferType SelectedOfferType
		{
			get
			{
				return SelectedOffer.Type;
			}
			set
			{
				SelectOffer(value);
			}
		}

		public event Action<IOffer> OnPayPalButtonClicked;
		public event Action<IOffer> OnFastSpringButtonClicked;
		public event Action OnAlreadyHaveKeyButtonClicked;

		private bool _isVisible;
		public bool IsVisible
		{
			get { return _isVisible; }
			set
			{
				_isVisible = value;
				// Every show resets the selection to Extended and discards an earlier choice;
				// hiding clears the busy flag so a reopened view does not start busy.
				if (_isVisible)
					SelectedOfferType = OfferType.Extended;
				if (!_isVisible)
					IsBusy = false;
				OnPropertyChanged("IsVisible");
				// OfferPricesViewType never changes, but raising it lets listeners re-read it on
				// each visibility change.
				OnPropertyChanged("OfferPricesViewType");
				CharityPopupViewModel.IsHostViewVisible = _isVisible;
			}
		}

		private bool _isBusy;
		public bool IsBusy
		{
			get { return _isBusy; }
			set
			{
				_isBusy = value;
				OnPropertyChanged("IsBusy");
			}
		}

		List<string> _packFeatures;
		public bool IsPackFeaturesVisible => PackFeatures != null && PackFeatures.Count > 0;

		public List<string> PackFeatures
		{
			get { return _packFeatures; }
			set
			{
				_packFeatures = value;
				OnPropertyChanged("PackFeatures");
				OnPropertyChanged("IsPackFeaturesVisible");
			}
		}

		#region privates
		void PayPalCommandExecute()
		{
			// Busy is set before the event is raised; within this class only hiding the view
			// clears it again.
			IsBusy = true;
			OnPayPalButtonClicked?.Invoke(SelectedOffer);
		}

		void FastSpringCommandExecute()
		{
			IsBusy = true;
			OnFastSpringButtonClicked?.Invoke(SelectedOffer);
		}

		void AlreadyHaveKeyCommandExecute()
		{
			OnAlreadyHaveKeyButtonClicked?.Invoke();
		}

		void SelectOffer(OfferType offerType)
		{
			// Throws InvalidOperationException when no offer has the given type.
			SelectedOffer = Offers.First(o => o.Type == offerType);
			OnPropertyChanged("SelectedOfferType");
			OnPropertyChanged("SelectedOffer");
		}

		#endregion
	}
}
