/*
 * Keeps one license for a pack. The constructor loads any stored key, and Activate replaces the
 * license with a new key once that key passes CanBeUsedOnThisPc, saving it and raising Activated.
 * IsInstalled holds only while a license exists, a key was stored or activated, and the license
 * reports it usable on this PC. A LicenseInvalid event from the checker deletes the stored key.
 */
using Common.Tools.License;
using Monetization.Services;
using System;

namespace Monetization.Packs
{
    public class BasePack : IPack
    {
        private ILicense _license;
        private readonly ILicenseStorage _licenseStorage;
        private readonly ILicenseChecker _licenseChecker;
        private bool _licenseSaved;

        public BasePack(ILicenseStorage licenseStorage, ILicenseChecker licenseChecker)
        {
            _licenseStorage = licenseStorage;
            _licenseChecker = licenseChecker;

            // A null or empty key still builds a License below, but it leaves _licenseSaved false,
            // so IsInstalled stays false.
            string key = _licenseStorage.Read();
            if (!string.IsNullOrEmpty(key))
            {
                _licenseSaved = true;
            }

            licenseChecker.LicenseInvalid += OnLicenseInvalid;

            _license = new License(licenseChecker, key);
        }

        private void OnLicenseInvalid(object sender, EventArgs e)
        {
            _licenseStorage.Delete();
        }

        public void Activate(string key)
        {
            if (IsInstalled)
                throw new InvalidOperationException("Pack already installed");
            // A key that fails CanBeUsedOnThisPc is dropped silently: nothing is saved and
            // Activated is not raised.
            var license = new License(_licenseChecker, key);
            if (license.CanBeUsedOnThisPc)
            {
                _licenseStorage.Save(license.Key);
                _license = license;
                _licenseSaved = true;
                if (Activated != null)
                {
                    Activated(this);
                }
            }
        }

        public bool IsInstalled
        {
            get { return _license != null && _licenseSaved && _license.CanBeUsedOnThisPc; }
        }

        public ILicense GetLicense()
        {
            return _license;
        }

        public event Action<IPack> Activated;
    }
}
