/*
 * Contract for the premium pack sale, moved by Fire with PremiumPackStateMachineTrigger values and
 * observed through CurrentState and events. Besides the offer, payment and key entry events, it
 * adds a barrier, a gift screen and a discount offer.
 */
namespace Monetization.Packs.Downloader
{
    using System;

    public interface IPremiumPackStateMachine
    {
        void Fire(PremiumPackStateMachineTrigger trigger, params object[] param);
        PremiumPackSellingState CurrentState { get; }
        event EventHandler<OfferAcceptedEventArgs> UrlFastspringOpening;
        event EventHandler<OfferAcceptedEventArgs> UrlPayPalOpening;
        event EventHandler BarrierShow;
        event EventHandler GiftShow;
        /// <summary>
        /// Unlike the other show events here, OfferShow carries OfferShownEventArgs.
        /// </summary>
        event EventHandler<OfferShownEventArgs> OfferShow;
        event EventHandler DiscountOfferShow;
        event EventHandler EnterKeyShow;
        event EventHandler<KeyChangedEventArgs> EnterKeyTyping;
        event EventHandler<KeyChangedEventArgs> EnterKeyAccept;
        event EventHandler SuccessDialog;
        event EventHandler<KeyChangedEventArgs> EnterKeyInstalled;
        event Action Completed;
    }
}
