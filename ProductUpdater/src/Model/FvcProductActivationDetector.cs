/*
 * Reports activation when at least one of the given registry values exists and equals 1; an empty
 * key list gives false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Tools;

namespace ProductUpdater.Model
{
    public class FvcProductActivationDetector : IProductActivationDetector
    {
        private const int ActivatedFlag = 1;

        private readonly IRegedit _regedit;
        private readonly IEnumerable<string> _registryKeys;

        public FvcProductActivationDetector(IRegedit regedit, string[] registryKeys)
        {
            _regedit = regedit;
            _registryKeys = registryKeys;
        }

        public bool UserHasActivatedProducts()
        {
            using (var session = _regedit.OpenReadonlySession())
            {
                Func<string, bool> anyKeyFlagIsActive =
                    key => session.KeyExists(key) &&
                           session.GetValue(key, 0) == ActivatedFlag;

                // Any stops at the first active key. It runs before the using block disposes the
                // session that the lambda captures.
                return _registryKeys.Any(anyKeyFlagIsActive);
            }
        }
    }
}
