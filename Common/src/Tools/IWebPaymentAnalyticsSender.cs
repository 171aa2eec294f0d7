/*
 * Empty interface through which the payment classes receive a WebPaymentAnalyticsSender.
 */
namespace Common.Tools
{
	public interface IWebPaymentAnalyticsSender
	{
	}
}
