/*
 * Result of an experiment lookup, fixed at construction: the key to remember and the redirect URI
 * to pay through; either may be empty.
 */
namespace Monetization.Payments.PaymentExperiment
{
    public class PaymentExperiment
    {
        public PaymentExperiment(string experimentKey, string redirectUri)
        {
            ExperimentKey = experimentKey;
            RedirectUri = redirectUri;
        }

        public string ExperimentKey { get; }
        public string RedirectUri { get; }
    }
}
