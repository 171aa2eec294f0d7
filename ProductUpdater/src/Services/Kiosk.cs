using System;
using Monetization.Payments;
using ProductUpdater.ViewModels;

namespace ProductUpdater.Services
{
    /// <summary>
    /// Orders the unsubscribe offer, the super sale at the offer's price in the user's currency,
    /// through the payment system.
    /// </summary>
    public class Kiosk : IKiosk
    {
        private readonly IPaymentSystem _paymentSystem;
        private readonly IOfferCurrencyProvider _offerCurrencyProvider;

        public Kiosk(IPaymentSystem paymentSystem, IOfferCurrencyProvider offerCurrencyProvider)
        {
            _paymentSystem = paymentSystem;
            _offerCurrencyProvider = offerCurrencyProvider;
        }

        public void OrderUnsubscribeOffer()
        {
            var offer = new Offer(UnsubscribeOfferViewModel.OfferPrice, Products.GvcSale, PackType.SuperSaleOffer, OfferType.Unlimited,
                _offerCurrencyProvider.GetCurrency(), null);
            _paymentSystem.Pay(new PaymentInfo(Guid.NewGuid(), offer));
        }
    }
}
