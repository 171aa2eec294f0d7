using Common.Tools.License;

namespace Monetization.Packs
{
    /// <summary>
    /// A licence key whose every answer comes from the caller's checker. It can be used on this
    /// PC only when the key is valid, not expired, not blacklisted and not activated on another PC.
    /// </summary>
    public class License : ILicense
    {
        private readonly ILicenseChecker _licenseChecker;

        public License(ILicenseChecker licenseChecker, string key)
        {
            _licenseChecker = licenseChecker;
            Key = key;
        }

        public string Key { get; }

        public bool IsKeyValid()
        {
            return _licenseChecker.IsKeyValid(Key);
        }

        public bool IsKeyExpired()
        {
            return _licenseChecker.IsKeyExpired(Key);
        }

        public bool IsKeyBlacklisted()
        {
            return _licenseChecker.IsKeyBlacklisted(Key);
        }

        public bool IsKeyActivatedOnAnotherPC()
        {
            return _licenseChecker.IsKeyActivatedOnAnotherPC(Key);
        }

        public bool CanBeUsedOnThisPc
        {
            get { return IsKeyValid() && !IsKeyExpired() && !IsKeyBlacklisted() && !IsKeyActivatedOnAnotherPC(); }
        }
    }
}
