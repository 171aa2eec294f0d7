/*
 * Adds nothing to BasePack; its constructor only forwards the license storage and checker.
 */
using Common.Tools.License;
using Monetization.Services;

namespace Monetization.Packs
{
    public class GoldPack : BasePack
    {
        public GoldPack(ILicenseStorage licenseStorage, ILicenseChecker licenseChecker)
            : base(licenseStorage, licenseChecker)
        {
        }
    }
}
