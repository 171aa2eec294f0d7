namespace Monetization.Payments
{
    /// <summary>
    /// The sixth argument is the offer's coupon: the offer factories pass null there and the
    /// tray offer its coupon.
    /// </summary>
    public class Offer : IOffer
    {
        public Offer(double price, Products product, PackType packType, OfferType offerType, Currency currency,
            string coupon, double crossedOutPrice = 0)
        {
            Price = price;
            Product = product;
            Pack = packType;
            Type = offerType;
            Currency = currency;
            Coupon = coupon;
            PreviousPrice = crossedOutPrice;
        }

        public double Price { get; }
        public double PreviousPrice { get; }
        public Products Product { get; }
        public PackType Pack { get; }
        public OfferType Type { get; }
        public Currency Currency { get; }
        public string Coupon { get; }
    }
}
