using System;
using System.Collections.Generic;
using System.Net;
using FmUpdater;

namespace ProductUpdater.Services
{
    public class LegacyOnlineInstallerUrlProvider : IOnlineInstallerUrlProvider
    {
        private readonly AppType _applicationType;
        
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

            var onlineInstallerUrl = new Uri(onlineInstallerUrlString.Trim('\"', ' '));
            return onlineInstallerUrl;
        }


        private string DownloadReleasesIni()
        {
            var proxy = new WebProxy();
            var webClient = new WebClient{Proxy = proxy};

            var result = webClient.DownloadString(new Uri(PathToReleasesIni));
            return result;
        }
    }
}
