/*
 * Contract for fetching a payment experiment from product, button, amount, country, referrer and
 * experiment value.
 */
namespace Monetization.Payments.PaymentExperiment
{
    public interface IExperimentProvider
    {
        PaymentExperiment ProvideExperiment(string productName, string paymentButton, double paymentAmount, string country, string referrer, string experimentValue);
    }
}
