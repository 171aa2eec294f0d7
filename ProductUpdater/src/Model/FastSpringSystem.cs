/*
 * Pays by building a link with the injected generator and handing the opening of that link to the
 * executor, which decides how and when the browser call runs.
 */
using Common.Tools;
using Monetization.Payments;
using ProductUpdater.Tools;

namespace ProductUpdater.Model
{
    /// <summary>
    /// Pays through FastSpring: the generator's link for the payment is opened in the browser
    /// through the executor.
    /// </summary>
    public class FastSpringSystem : IPaymentSystem
    {
        private readonly IExecutor _executor;
        private readonly UrlOpener _urlOpener;
        private readonly ILinkGenerator _linkGenerator;
        private readonly IWebPaymentAnalyticsSender _webPaymentAnalyticsSender;

        public FastSpringSystem(IExecutor executor, UrlOpener urlOpener, ILinkGenerator linkGenerator, IWebPaymentAnalyticsSender webPaymentAnalyticsSender)
        {
            _executor = executor;
            _urlOpener = urlOpener;
            _linkGenerator = linkGenerator;
            _webPaymentAnalyticsSender = webPaymentAnalyticsSender;
        }

        public void Pay(IPaymentInfo paymentInfo)
        {
            // The link is built before Execute is called, so an exception from the generator
            // reaches the caller of Pay rather than the executor.
            var link = _linkGenerator.GenerateLinkFor(paymentInfo);
            _executor.Execute(() => _urlOpener.Open(link));
        }
    }
}
