/*
 * Keeps a display count in the registry value named by RegistryKey. Value reads it fresh on every
 * access, and Increase bumps it by one; a missing value counts as 0.
 */
using Common.Tools;

namespace ProductUpdater.Model
{
    public class DisplayNumberCounter : ICounter
    {
        private const string RegistryKey = "UnsubscribeOfferAlreadyShowTime";

        private readonly IRegedit _regedit;
        private int _value;

        public DisplayNumberCounter(IRegedit regedit)
        {
            _regedit = regedit;
        }

        public int Value
        {
            get
            {
                using (var session = _regedit.OpenReadonlySession())
                {
                    _value = session.GetValue(RegistryKey, 0);
                }
                return _value;
            }
        }

        public void Increase()
        {
            using (var session = _regedit.OpenSession())
            {
                // Read and write share one session. For a stored 3 this writes 4 and caches 4; a
                // missing value writes 1.
                _value = session.GetValue(RegistryKey, 0);
                session.SetValue(RegistryKey, _value+1);
                _value += 1;
            }
        }
    }
}
