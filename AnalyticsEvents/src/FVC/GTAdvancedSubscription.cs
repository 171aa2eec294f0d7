/*
 * Groups four immutable event types for showing offers and choosing payment under one outer class
 * that holds no data itself.
 */
namespace Analytics.Events.FVC
{
    public class GTAdvancedSubscription
    {
        public class ShowOfferEvent : IEvent
        {
            public ShowOfferEvent(string packName)
            {
                PackName = packName;
            }

            public string PackName { get; }
        }

        /// <summary>
        /// Carries only the pack name, like ShowOfferEvent, and is distinguished from it by type
        /// alone.
        /// </summary>
        public class ShowDiscountOfferEvent : IEvent
        {
            public ShowDiscountOfferEvent(string packName)
            {
                PackName = packName;
            }

            public string PackName { get; }
        }

        /// <summary>
        /// Records pack, payment system and offer type, all set once in the constructor.
        /// </summary>
        public class PaySelectedEvent : IEvent
        {
            public PaySelectedEvent(string packName, string paymentSystem, string offerType)
            {
                PackName = packName;
                PaymentSystem = paymentSystem;
                OfferType = offerType;
            }

            public string PackName { get; }

            public string PaymentSystem { get; }

            public string OfferType { get; }
        }

        /// <summary>
        /// Unlike PaySelectedEvent it has no offer type; only the pack and the payment system are
        /// kept.
        /// </summary>
        public class PaySelectedDiscountEvent : IEvent
        {
            public PaySelectedDiscountEvent(string packName, string paymentSystem)
            {
                PackName = packName;
                PaymentSystem = paymentSystem;
            }

            public string PackName { get; }

            public string PaymentSystem { get; }
        }
    }
}
