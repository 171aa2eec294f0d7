using System;

namespace Common.Tools.License
{
	/// <summary>
	/// Answers every question about a licence key, and raises LicenseInvalid when a key stops
	/// being valid. Supplied by the library's caller.
	/// </summary>
	public interface ILicenseChecker
	{
		bool IsKeyValid(string key);
		bool IsKeyExpired(string key);
		bool IsKeyBlacklisted(string key);
		bool IsKeyActivatedOnAnotherPC(string key);

		event EventHandler LicenseInvalid;
	}
}
