using System;
using System.Globalization;
using System.Windows.Media.Imaging;
using FmUpdater;
using Microsoft.Win32;
using ProductUpdater.Services;

namespace ProductUpdater.Model
{
    public class DravotoApplication : IDravotoApplication
    {
        private const string DefaultCulture = "en-US";
        private const string DefaultVersion = "0.0.0.0";
        private const string InstallationTimeStamp = "InstallationTimeStamp";
        private const string LastNotificationPopupTimeString = "LastNotificationPopupTime";
        /// <summary>
        /// Per-product key derived from AppType; it is separate from the settings path passed in,
        /// and for some products the two differ only by a SystemSettings suffix.
        /// </summary>
        private readonly string _applicationRegistryPath;
        private readonly string _applicationSettingsRegistryPath;
        private readonly IRegistryHelper _registryHelper;
        private readonly IUpdateChecker _updateChecker;
        private readonly IUpdateDownloader _updateDownloader;
        private readonly IOnlineInstallerUrlProvider _onlineInstallerUrlProvider;
        /// <summary>
        /// Null until IsNewVersionAvailable is first read; after that the answer is kept for the
        /// life of this object.
        /// </summary>
        private bool? _isNewVersionAvailable;

        public DravotoApplication(AppType appType, string applicationSettingsRegistryPath, Uri iconUri, IRegistryHelper registryHelper,
            IOnlineInstallerUrlProvider onlineInstallerUrlProvider)
        {
            AppType = appType;
            _applicationSettingsRegistryPath = applicationSettingsRegistryPath;
            _registryHelper = registryHelper;
            _onlineInstallerUrlProvider = onlineInstallerUrlProvider;
            _applicationRegistryPath = "Software\\Dravoto\\" + AppTypeExtension.GetString(AppType);
            Icon = new BitmapImage(iconUri);
            _updateDownloader = new UpdateDownloader();
            _updateChecker = new UpdateChecker();
        }

        /// <summary>
        /// The &amp;&amp; short-circuits, so for an uninstalled product the checker is never called
        /// and false is cached; a later install or update is not seen by this instance.
        /// </summary>
        public bool IsNewVersionAvailable =>
            (_isNewVersionAvailable ?? (_isNewVersionAvailable = IsInstalled 
                                                              && _updateChecker.IsNewVersionAvailable(this))).Value;

        public AppType AppType { get; }

        public BitmapImage Icon { get; }

        public bool IsInstalled => CurrentVersion != new Version(DefaultVersion);

        public bool IsGiftObtain
        {
            get
            {
                // CreateSubKey opens the key, or creates it under HKCU if it is absent, so reading
                // this property can write to the registry.
                using (RegistryKey createSubKey = Registry.CurrentUser.CreateSubKey(_applicationRegistryPath))
                {
                    // A null key counts as obtained; otherwise only a stored value of 1 counts,
                    // and an absent value defaults to 0.
                    return createSubKey == null || (int)createSubKey.GetValue("GiftObtained", 0) == 1;
                }
            }
        }

        public Version CurrentVersion => GetApplicationVersion(_applicationSettingsRegistryPath);

        public CultureInfo CultureInfo => GetApplicationCulture(_applicationSettingsRegistryPath);

        public DateTime LastNotificationPopupTime
        {
            get
            {
                // Picks the later of the HKLM and HKCU times by ticks. An unreadable time is
                // default(DateTime) with 0 ticks, so the other source wins; if both are unreadable
                // the result is default(DateTime).
                return new DateTime(Math.Max(LastNotificationPopupTimeProvidedByInstaller.Ticks,
                    LastNotificationPopupTimeProvidedByApplication.Ticks));
            }
            set
            {
                // Uses the same ru-RU culture as ReadLastNotificationPopupTime so the written
                // string parses back. With the shown RegistryHelper the write lands under HKCU,
                // which feeds the application-side time.
                _registryHelper.WriteDateTime(value, _applicationRegistryPath, LastNotificationPopupTimeString, new CultureInfo("ru-RU"));
            }
        }

        public DateTime LastNotificationPopupTimeProvidedByInstaller
        {
            get { return ReadLastNotificationPopupTime(Registry.LocalMachine); }
        }

        public DateTime LastNotificationPopupTimeProvidedByApplication {
            get { return ReadLastNotificationPopupTime(Registry.CurrentUser); }
        }

        public DateTime InstallationTimestamp => ReadInstallationTimestamp();

        private DateTime ReadInstallationTimestamp()
        {
            // Tries the product key first and then its SystemSettings subkey, both parsed with the
            // invariant culture.
            var (successFlag, dateTime) = _registryHelper.ReadDateTime(Registry.LocalMachine, _applicationRegistryPath, InstallationTimeStamp, CultureInfo.InvariantCulture);

            if (!successFlag)
            {
                (successFlag, dateTime) = _registryHelper.ReadDateTime(Registry.LocalMachine, $"{_applicationRegistryPath}\\SystemSettings",
                                    InstallationTimeStamp, CultureInfo.InvariantCulture);
            }

            if (!successFlag)
            {
                // Neither location held a parseable value.
                return default(DateTime);
            }

            return dateTime;
        }

        public void DownloadUpdate(string updateType)
        {
            // Passes the caller's update type and the enum name of AppType along with the URL.
            _updateDownloader.Download(GetOnlineInstallerUrl(), updateType, AppType.ToString());
        }

        private DateTime ReadLastNotificationPopupTime(RegistryKey registryKey)
        {
            var (successFlag, value) = _registryHelper.ReadDateTime(registryKey, _applicationRegistryPath, LastNotificationPopupTimeString,
                new CultureInfo("ru-RU"));

            if (!successFlag)
            {
                return default(DateTime);
            }

            return value;
        }

        private CultureInfo GetApplicationCulture(string applicationRegistryPath)
        {
            // Culture is read from HKCU, while the version is read from HKLM.
            using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(applicationRegistryPath))
            {
                // The value is used only when the key exists; the default culture is used when the
                // key or the value is absent.
                var langName = registryKey != null ? registryKey.GetValue("Culture", DefaultCulture) as string : DefaultCulture;
                return new CultureInfo(langName);
            }
        }

        private Version GetApplicationVersion(string applicationRegistryPath)
        {
            using (RegistryKey openSubKey = Registry.LocalMachine.OpenSubKey(applicationRegistryPath))
            {
                return new Version(openSubKey != null ? openSubKey.GetValue("FileVersion", DefaultVersion) as string : DefaultVersion);
            }
        }

        private Uri GetOnlineInstallerUrl()
        {
           return  _onlineInstallerUrlProvider.GetOnlineInstallerUrl();
        }
    }
}
