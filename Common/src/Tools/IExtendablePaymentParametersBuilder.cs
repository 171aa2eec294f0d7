/*
 * Empty marker interface; PaymentParametersBuilder implements it and RemoteWebPayment accepts it.
 */
namespace Common.Tools
{
	public interface IExtendablePaymentParametersBuilder
	{
	}
}
