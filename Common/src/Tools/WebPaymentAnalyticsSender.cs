/*
 * Holds an HTTP client, a payment parameters builder and an environment provider, all given in the
 * constructor; the payment classes receive it as an IWebPaymentAnalyticsSender.
 */
using Common.Tools.Web;

namespace Common.Tools
{
	public class WebPaymentAnalyticsSender : IWebPaymentAnalyticsSender
	{
		private readonly IHttpClient _httpClient;
		private readonly PaymentParametersBuilder _builder;
		private readonly IEnvironmentProvider _environmentProvider;

		public WebPaymentAnalyticsSender(IHttpClient httpClient, PaymentParametersBuilder builder, IEnvironmentProvider environmentProvider)
		{
			_httpClient = httpClient;
			_builder = builder;
			_environmentProvider = environmentProvider;
		}
	}
}
