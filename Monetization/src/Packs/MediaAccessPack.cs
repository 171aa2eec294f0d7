using Common.Tools.License;
using Monetization.Services;

namespace Monetization.Packs
{
    /// <summary>
    /// Adds no behaviour to BasePack; its licence handling comes entirely from BasePack.
    /// </summary>
    public class MediaAccessPack : BasePack
    {
        public MediaAccessPack(ILicenseStorage licenseStorage, ILicenseChecker licenseChecker)
            : base(licenseStorage, licenseChecker)
        {
        }
    }
}
