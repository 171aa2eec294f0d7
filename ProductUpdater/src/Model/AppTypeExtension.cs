/*
 * Maps five AppType values to fixed name strings through a switch extension method. Any other
 * value, including an integer cast to AppType, throws ArgumentOutOfRangeException instead of
 * producing a name.
 */
using System;
using FmUpdater;

namespace ProductUpdater.Model
{
    /// <summary>
    /// The registry key name of each product under Software\Dravoto. Mapped explicitly, because
    /// AppType's aliases make ToString() unreliable.
    /// </summary>
    public static class AppTypeExtension
    {
        public static string GetString(this AppType appType)
        {
            switch (appType)
            {
                case AppType.DravotoVideoConverter:
                    return "DravotoVideoConverter";
                case AppType.DravotoVideoDownloader:
                    return "DravotoVideoDownloader";
                case AppType.DravotoAudioConverter:
                    return "DravotoAudioConverter";
                case AppType.DravotoMusicBox:
                    return "DravotoMusicBox";
                case AppType.DravotoYouTubeToMP3Boom:
                    return "DravotoYouTubeToMP3Boom";
                default:
                    // ProductUpdateViewModel calls GetString when it sends statistics, so an
                    // application with an unlisted AppType makes that call throw.
                    throw new ArgumentOutOfRangeException(nameof(appType), appType, null);
            }
        }
    }
}
