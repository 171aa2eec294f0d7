/*
 * Aliases share values: FVC and Quick are 0, FVD and Vpd are 1, and each following member counts
 * on from the alias, so FVCBusiness is 5 and FYC is 6.
 */
namespace FmUpdater
{
	public enum AppType
	{
		DravotoVideoConverter,
		FVC = DravotoVideoConverter,
		Quick = DravotoVideoConverter,
		DravotoVideoDownloader,
		FVD = DravotoVideoDownloader,
		Vpd = DravotoVideoDownloader,
		DravotoAudioConverter,
		FAC = DravotoAudioConverter,
		DravotoMusicBox,
		FMB = DravotoMusicBox,
		DravotoYouTubeToMP3Boom,
		FYB = DravotoYouTubeToMP3Boom,
		FVCBusiness,
		FYC
	}
}
