/*
 * Holds common analytics parameters and an installation date, both fixed at construction;
 * WebPaymentAnalyticsSender receives it.
 */
using System;

namespace Common.Tools
{
	public class PaymentParametersBuilder : IExtendablePaymentParametersBuilder
	{
		private readonly CommonAnalyticsParameters _parameters;
		private readonly DateTime _installationDate;

		public PaymentParametersBuilder(CommonAnalyticsParameters parameters, DateTime installationDate)
		{
			_parameters = parameters;
			_installationDate = installationDate;
		}
	}
}
