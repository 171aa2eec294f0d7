using System;
using System.Globalization;
using System.Windows.Input;
using Common.Commands;
using Monetization.Payments;
using Monetization.ViewModels;

namespace ProductUpdater.ViewModels
{
    /// <summary>
    /// The offer shown to a user who cancelled every subscription: one payment at OfferPrice in the
    /// user's currency.
    /// </summary>
    public class UnsubscribeOfferViewModel : ViewModelBase
    {
        public const double OfferPrice = 29.95;

        public UnsubscribeOfferViewModel(IOfferCurrencyProvider offerCurrencyProvider)
        {
            Price = string.Format(CultureInfo.InvariantCulture, "{0:0.00} {1}", OfferPrice, offerCurrencyProvider.GetCurrency().ToCurrencyCode());
            AcceptCommand = new DelegateCommand(() => OfferAccepted?.Invoke());
            CloseCommand = new DelegateCommand(() => CloseClicked?.Invoke());
        }

        public event Action OfferAccepted;

        public event Action CloseClicked;

        public string Price { get; }

        public ICommand AcceptCommand { get; }

        public ICommand CloseCommand { get; }
    }
}
