using Microsoft.Win32;
using ProductUpdater.Model;

namespace ProductUpdater.Services
{
    /// <summary>
    /// The segment the installer wrote for the product under LocalMachine; empty when none.
    /// </summary>
    public class SegmentProvider : ISegmentProvider
    {
        private const string SegmentValueName = "Segment";
        private readonly IRegistryHelper _registryHelper;
        private readonly string _registryPath;

        public SegmentProvider(IRegistryHelper registryHelper, string registryPath)
        {
            _registryHelper = registryHelper;
            _registryPath = registryPath;
        }

        public string GetSegmentName()
        {
            return _registryHelper.ReadString(Registry.LocalMachine, _registryPath, SegmentValueName);
        }
    }
}
