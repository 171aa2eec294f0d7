/*
 * Input handed to IUriProvider.ProvideUri: country, price as text, product name and referrer.
 */
namespace Monetization.Payments.DefaultPaymentUriProviders
{
    public class PaymentQueryParametersModel
    {
        public string Country { get; set; }
        public string Price { get; set; }
        public string ProductName { get; set; }
        public string Referrer { get; set; }
    }
}
