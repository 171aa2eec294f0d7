/*
 * Asks the experiment provider for a card-button payment experiment, passing in the key already
 * stored for the product. A non-empty key in the answer is then stored, so the next call for the
 * same product passes that key.
 */
using Common.Tools.PaymentLinkExperiments;
using Monetization.Payments.PaymentExperiment;

namespace Common.Experiments.Tools
{
    public class FastSpringPaymentExperimentRetriever : IPaymentExperimentRetriever
    {
        /// <summary>
        /// Button name sent with every request; this retriever serves only the card button.
        /// </summary>
        private const string PaymentButton = "card";

        private readonly IExperimentProvider _experimentProvider;
        private readonly PaymentLinkExperimentsStorage _storage;

        public FastSpringPaymentExperimentRetriever(IExperimentProvider experimentProvider, PaymentLinkExperimentsStorage storage)
        {
            _experimentProvider = experimentProvider;
            _storage = storage;
        }

        public PaymentExperiment GetExperiment(string productName, double paymentAmount, string country, string referrer)
        {
            var experiment = _experimentProvider.ProvideExperiment(productName, PaymentButton, paymentAmount, country, referrer, _storage.GetExperiment(productName));
            // A null or empty key is not saved, so an earlier stored key stays in place.
            if (!string.IsNullOrEmpty(experiment.ExperimentKey))
            {
                _storage.SaveExperiment(productName, experiment.ExperimentKey);
            }
            return experiment;
        }
    }
}
