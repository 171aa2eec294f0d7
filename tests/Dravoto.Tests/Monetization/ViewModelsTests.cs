/*
 * Tests the offer screen and pack state view models, with the test class acting as both text
 * providers and as the discount offer view model. That view model's IsVisible is a plain property
 * the state model sets. The three gold pack offers from Prices go to OfferViewModel. The tests
 * check the preselected offer, which offer each payment command hands on, what hiding the screen
 * resets, and how PackStateViewModel switches panels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monetization.Model;
using Monetization.Payments;
using Monetization.Services.DesignProviders;
using Monetization.Services.TextProviders.PackFeatures;
using Monetization.Services.TextProviders.PackForms;
using Monetization.ViewModels;
using Xunit;

namespace Dravoto.Tests.Monetization
{
	public class ViewModelsTests : IPackFormsTextProvider, IPackFeaturesTextProvider, IDiscountOfferViewModel
	{
		public string PurchaseHeader => "Gold Pack";
		public string PurchaseBodyTopText => "top";
		public string PurchaseBodyDescriptionText => "description";
		public string PurchaseBodyAdditionalDescriptionText => "more";
		public string PayPalButtonText => "PayPal";
		public string FastspringButtonText => "Card";
		public string ExtraFeaturesTitle => "Features";
		public List<string> PackFeatures => new List<string> { "No watermark" };
		public bool IsVisible { get; set; }

		private readonly CharityPopupViewModel _charity = new CharityPopupViewModel();
		/// <summary>
		/// Short, long and unlimited gold pack offers, in that order; index 2 is the unlimited
		/// offer.
		/// </summary>
		private readonly IOffer[] _offers = new PackOffersFactory(new Prices()).GetGoldPackOffers(new Prices()).ToArray();

		[Fact]
		public void OfferScreenPreselectsExtendedAndHandsTheSelectedOfferToThePaymentButtons()
		{
			var viewModel = new OfferViewModel(_offers, this, this, _charity);
			var paid = new List<string>();
			viewModel.OnPayPalButtonClicked += o => paid.Add("PayPal " + o.Product);
			viewModel.OnFastSpringButtonClicked += o => paid.Add("FastSpring " + o.Product);
			viewModel.OnAlreadyHaveKeyButtonClicked += () => paid.Add("key");

			// The unlimited offer is expected to be selected at first, with the charity host and
			// the feature list shown.
			Assert.Same(_offers[2], viewModel.SelectedOffer);
			Assert.Equal(OfferPricesViewType.Simplified, viewModel.OfferPricesViewType);
			Assert.True(_charity.IsHostViewVisible);
			Assert.True(viewModel.IsPackFeaturesVisible);

			// PayPal gets the preselected unlimited offer. Setting the type to short then makes
			// FastSpring get offer 0.
			viewModel.PayPalCommand.Execute(null);
			viewModel.SelectedOfferType = OfferType.SubscriptionShortPeriod;
			viewModel.FastSpringCommand.Execute(null);
			viewModel.AlreadyHaveKeyCommand.Execute(null);

			Assert.Equal(new[] { "PayPal " + Products.GoldPackUnlimited, "FastSpring " + _offers[0].Product, "key" }, paid);
			// Paying leaves the screen busy. Hiding it clears busy and hides the charity host, and
			// showing it again restores the unlimited selection.
			Assert.True(viewModel.IsBusy);

			viewModel.IsVisible = false;
			Assert.False(viewModel.IsBusy);
			Assert.False(_charity.IsHostViewVisible);
			viewModel.IsVisible = true;
			Assert.Same(_offers[2], viewModel.SelectedOffer);
		}

		[Fact]
		public void OfferScreenRefusesOffersOfOneType()
		{
			// Two offers of the same type are expected to be refused by the constructor.
			var offers = new[] { _offers[2], _offers[2] };

			Assert.Throws<ArgumentException>(() => new OfferViewModel(offers, this, this, _charity));
		}

		[Fact]
		public void PackStateShowsOnePanelAtATimeAndCloseHidesThemAll()
		{
			var offer = new OfferViewModel(_offers, this, this, _charity);
			var state = new PackStateViewModel(this, new MegaPackOfferDesignProvider())
				{ OfferViewModel = offer, DiscountOfferViewModel = this };
			var closed = false;
			state.CloseClicked += () => closed = true;

			// Switching to the discount panel hides the offer panel and shows the animal.
			state.SwitchTo(this);
			Assert.Equal((false, true, true), (offer.IsVisible, IsVisible, state.IsAnimalVisible));
			// A view model that is neither of the two panels is refused.
			Assert.Throws<ArgumentException>(() => state.SwitchTo(new ViewModelsTests()));

			state.SwitchTo(offer);
			Assert.Equal((true, false), (offer.IsVisible, IsVisible));

			// Close hides both panels and raises CloseClicked.
			state.CloseCommand.Execute(null);
			Assert.Equal((false, false, true), (offer.IsVisible, IsVisible, closed));
		}
	}
}
