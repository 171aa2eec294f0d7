/*
 * Remembers a payment-link experiment key per product name as a registry value. Reads go through a
 * read-only session and give empty text when nothing is stored; writes go through a writable
 * session.
 */
namespace Common.Tools.PaymentLinkExperiments
{
	public class PaymentLinkExperimentsStorage
	{
		private readonly IRegedit _regedit;

		public PaymentLinkExperimentsStorage(IRegedit regedit)
		{
			_regedit = regedit;
		}

		public string GetExperiment(string productName)
		{
			using (var session = _regedit.OpenReadonlySession())
			{
				return session.GetValue(productName, string.Empty);
			}
		}

		public void SaveExperiment(string productName, string experimentKey)
		{
			using (var session = _regedit.OpenSession())
			{
				session.SetValue(productName, experimentKey);
			}
		}
	}
}
