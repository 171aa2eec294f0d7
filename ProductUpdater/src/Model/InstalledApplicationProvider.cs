/*
 * Builds a DravotoApplication for each of five products and exposes those currently installed.
 * Each product gets its own RegistryHelper, registry settings path and relative icon URI. Three
 * products use a URL-distribution installer provider with a short product code and a
 * SegmentProvider on the same path. The other two use a legacy provider keyed by AppType. All Lazy
 * wrappers are forced in the constructor, so every object is created when the provider is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Tools;
using Common.Tools.Web;
using FmUpdater;
using Microsoft.Win32;
using ProductUpdater.Services;
using ProductUpdater.Tools;

namespace ProductUpdater.Model
{
    public class InstalledApplicationProvider
    {
        private readonly Lazy<DravotoApplication> _videoConverter;
        private readonly Lazy<DravotoApplication> _videoDownloader;
        private readonly Lazy<DravotoApplication> _audioConverter;
        private readonly Lazy<DravotoApplication> _musicBox;
        private readonly Lazy<DravotoApplication> _youtubeToMp3Bom;
        /// <summary>
        /// The five instances, in a fixed order: video converter, video downloader, audio
        /// converter, music box, and the YouTube-to-MP3 product.
        /// </summary>
        private readonly IEnumerable<DravotoApplication> _allApplicatons;

        public InstalledApplicationProvider(IEnvironmentProvider environmentProvider, IHttpClient httpClient)
        {
            _videoConverter = new Lazy<DravotoApplication>(() =>
            {
                var fvcIconLink = "Resources/fvc_logo.png";
                var fvcIconLinkUri = new Uri(fvcIconLink, UriKind.Relative);

                var registryHelper = new RegistryHelper();

                // This settings path is the product's root key, with no SystemSettings suffix; the
                // video downloader, music box and YouTube-to-MP3 paths have that suffix.
                var fvcPath = "Software\\Dravoto\\DravotoVideoConverter";
                var fvcSegmentProvider = new SegmentProvider(registryHelper, fvcPath);
                // The segment provider reads the same path that DravotoApplication uses for
                // version and culture.
                var fvcOnlineInstallerUrlProvider = new UrlDistributionOnlineInstallerUrlProvider(environmentProvider, "fvc", httpClient, fvcSegmentProvider);
                return new DravotoApplication(AppType.DravotoVideoConverter, fvcPath, fvcIconLinkUri, registryHelper, fvcOnlineInstallerUrlProvider);
            });

            _videoDownloader = new Lazy<DravotoApplication>(() =>
            {
                var registryHelper = new RegistryHelper();
                // Here one path, including SystemSettings, serves both as the settings path and as
                // the segment provider's path.
                var fvdPath = "Software\\Dravoto\\DravotoVideoDownloader\\SystemSettings";
                var fvdSegmentProvider = new SegmentProvider(registryHelper, fvdPath);
                return new DravotoApplication(AppType.DravotoVideoDownloader, fvdPath, new Uri("Resources/fvd_logo.png", UriKind.Relative), registryHelper, new UrlDistributionOnlineInstallerUrlProvider(
                    environmentProvider, "fvd", httpClient, fvdSegmentProvider));
            });

            _audioConverter = new Lazy<DravotoApplication>(() =>
            {
                var registryHelper = new RegistryHelper();
                var facPath = "Software\\Dravoto\\DravotoAudioConverter";
                var facSegmentProvider = new SegmentProvider(registryHelper, facPath);
                return new DravotoApplication(AppType.DravotoAudioConverter, facPath, new Uri("Resources/fac_logo.png", UriKind.Relative), registryHelper,
                    new UrlDistributionOnlineInstallerUrlProvider(environmentProvider, "fac", httpClient, facSegmentProvider));
            });

            _musicBox = new Lazy<DravotoApplication>(() =>
            {          
                // No segment provider here; the legacy provider works only from the AppType.
                return new DravotoApplication(AppType.DravotoMusicBox, "Software\\Dravoto\\DravotoMusicBox\\SystemSettings",
                    new Uri("Resources/fmb_logo.png", UriKind.Relative), new RegistryHelper(), new LegacyOnlineInstallerUrlProvider(AppType.DravotoMusicBox));
            });

            _youtubeToMp3Bom = new Lazy<DravotoApplication>(() =>
            {
                return new DravotoApplication(AppType.DravotoYouTubeToMP3Boom, "Software\\Dravoto\\DravotoYouTubeToMP3Boom\\SystemSettings",
                     new Uri("Resources/fyb_logo.png", UriKind.Relative), new RegistryHelper(), new LegacyOnlineInstallerUrlProvider(AppType.DravotoYouTubeToMP3Boom));
            });

            // Reading .Value runs every factory immediately, so each product, and its BitmapImage
            // icon, is created whether it is installed or not.
            _allApplicatons = new[] { _videoConverter.Value, _videoDownloader.Value, _audioConverter.Value, _musicBox.Value, _youtubeToMp3Bom.Value };
        }

        /// <summary>
        /// Where is lazy: each enumeration calls IsInstalled again and so re-reads the registry
        /// version.
        /// </summary>
        public IEnumerable<DravotoApplication> InstalledApplicatons => _allApplicatons.Where(a => a.IsInstalled);
    }
}
