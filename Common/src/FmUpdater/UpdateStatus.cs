/*
 * Result of an update check; Failed covers both network errors and unparsable answers.
 */
namespace FmUpdater
{
	public enum UpdateStatus
	{
		NotAvailable,
		Available,
		Failed
	}
}
