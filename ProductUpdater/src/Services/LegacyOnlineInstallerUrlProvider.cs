/*
 * Finds the online installer address for one application type. It downloads a releases INI file
 * and reads the OnlineUrl entry from the section mapped to that type. Each call downloads the file
 * again.
 */
using System;
using System.Collections.Generic;
using System.Net;
using FmUpdater;

namespace ProductUpdater.Services
{
    public class LegacyOnlineInstallerUrlProvider : IOnlineInstallerUrlProvider
    {
        private readonly AppType _applicationType;
        
        /// <summary>
        /// A type missing from this map makes GetOnlineInstallerUrl throw KeyNotFoundException
        /// before any download.
        /// </summary>
        private readonly Dictionary<AppType, string> _applicationToIniSectionMapping =
            new Dictionary<AppType, string>
        {
            {AppType.FVC, "FVC"},
            {AppType.FAC, "FAC"},
            {AppType.FMB, "FMB"},

            {AppType.FVCBusiness,    "FVC_BUSINESS"},
            {AppType.FVD,    "FVD"},
            {AppType.FYC,    "FYC"},
            {AppType.FYB,    "FYB"}
        };
        private const string PathToReleasesIni = "https://www.dravoto.example/releases.ini";


        public LegacyOnlineInstallerUrlProvider(AppType applicationType)
        {
            _applicationType = applicationType;
        }


        public Uri GetOnlineInstallerUrl()
        {
            var appKey = _applicationToIniSectionMapping[_applicationType];
            var releasesIniBody = DownloadReleasesIni();

            var ini = new Ini();
            ini.Load(releasesIniBody);
            var onlineInstallerUrlString = ini.GetValue("OnlineUrl ", appKey);

            // Surrounding quotes and spaces are stripped before the text is parsed as a Uri.
            return new Uri(onlineInstallerUrlString.Trim('\"', ' '));
        }


        private string DownloadReleasesIni()
        {
            // An empty WebProxy, with no address, replaces the default system proxy for this
            // request.
            var webClient = new WebClient{Proxy = new WebProxy()};

            return webClient.DownloadString(new Uri(PathToReleasesIni));
        }
    }
}
