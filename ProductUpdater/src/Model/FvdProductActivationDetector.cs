/*
 * Reports activation when either the premium-pack flag or the super-sale license key is present in
 * the registry. Both values are stored through DataProtection encoding and decoded before use, and
 * each is read in its own read-only session.
 */
using Common.Tools;

namespace ProductUpdater.Model
{
    public class FvdProductActivationDetector : IProductActivationDetector
    {
        private readonly IRegedit _regedit;
        private const string PremiumPackActivatedString = "PremiumPackActivated";
        private const string SuperSalePackLicenseKeyString = "SuperSalePackLicenseKey";

        public FvdProductActivationDetector(IRegedit regedit)
        {
            _regedit = regedit;
        }

        public bool UserHasActivatedProducts()
        {
            return IsPremiumPackActivated() || IsSuperSalePackActivated();
        }

        private bool IsPremiumPackActivated()
        {

            bool premiumPackActivatedValue;
            // The encoded "false" is the default, so a missing value decodes to "false" and reads
            // as not activated.
            string storedPremiumPackActivatedValueString = DataProtection.EncodeString("false");

            using (var reader = _regedit.OpenReadonlySession())
            {
                var resultString = DataProtection.DecodeString(reader.GetValue(PremiumPackActivatedString,
                    storedPremiumPackActivatedValueString));

                // Text that is not a boolean also counts as not activated.
                return bool.TryParse(resultString, out premiumPackActivatedValue) && premiumPackActivatedValue;
            }
        }

        private bool IsSuperSalePackActivated()
        {

            using (var reader = _regedit.OpenReadonlySession())
            {
                var resultString = DataProtection.DecodeString(reader.GetValue(SuperSalePackLicenseKeyString, string.Empty));
                // Any non-empty decoded license string counts as activated; its content is not
                // checked further.
                return !string.IsNullOrEmpty(resultString);
            }
        }
    }
}
