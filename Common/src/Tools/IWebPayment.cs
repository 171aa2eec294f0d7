/*
 * A payment method: a link to pay through, a session guid to tag it with, and analytics.
 */
using System;

namespace Common.Tools
{
	public interface IWebPayment
	{
		string GenerateLink();
		void SetPaymentSessionGuid(Guid guid);
		void SendAnalytics();
	}
}
