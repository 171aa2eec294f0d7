/*
 * Composes several analytics senders into one: Create starts an empty composite, the With methods
 * add senders and return the same instance for chaining, and each Send call forwards to every
 * registered sender of the matching kind in order of addition. Offer and discount senders live in
 * separate lists, so a sender added only through WithOfferAnalyticsSender never receives discount
 * events.
 */
namespace Monetization.Services.AnalyticsSenders
{
    using System.Collections.Generic;
    using Payments;

    public class PackAnalyticsSender : IOfferAnalyticsSender, IDiscountOfferAnalyticsSender
    {
        private readonly List<IOfferAnalyticsSender> _offerAnalyticsSenders;
        private readonly List<IDiscountOfferAnalyticsSender> _discountOfferAnalyticsSenders;

        /// <summary>
        /// Private, so instances come from Create.
        /// </summary>
        private PackAnalyticsSender()
        {
            _offerAnalyticsSenders = new List<IOfferAnalyticsSender>();
            _discountOfferAnalyticsSenders = new List<IDiscountOfferAnalyticsSender>();
        }

        public static PackAnalyticsSender Create()
        {
            return new PackAnalyticsSender();
        }

        public PackAnalyticsSender WithOfferAnalyticsSender(IOfferAnalyticsSender sender)
        {
            // Duplicates are not checked; adding one sender twice makes it receive each event
            // twice.
            _offerAnalyticsSenders.Add(sender);
            return this;
        }

        public PackAnalyticsSender WithDiscountOfferAnalyticsSender(IDiscountOfferAnalyticsSender sender)
        {
            _discountOfferAnalyticsSenders.Add(sender);
            return this;
        }

        public void SendShowOfferEvent(string packName, string source = null)
        {
            // With no senders added nothing happens; an exception from one sender stops the later
            // ones from being called, and a null sender added earlier throws here.
            _offerAnalyticsSenders.ForEach(sender => sender.SendShowOfferEvent(packName, source));
        }

        public void SendPaySelectedEvent(IOffer offer, string paymentSystem, string source = null)
        {
            _offerAnalyticsSenders.ForEach(sender => sender.SendPaySelectedEvent(offer, paymentSystem, source));
        }

        public void SendShowDiscountOfferEvent(string packName)
        {
            _discountOfferAnalyticsSenders.ForEach(sender => sender.SendShowDiscountOfferEvent(packName));
        }

        public void SendPaySelectedDiscountEvent(IOffer offer, string paymentSystem)
        {
            _discountOfferAnalyticsSenders.ForEach(sender => sender.SendPaySelectedDiscountEvent(offer, paymentSystem));
        }
    }
}
