/*
 * A distinct ConfigToggle type whose constructor hands its enabled flag to the base.
 */
namespace Toggling
{
	public class FreeFvdForWebDownloaderConfigToggle : ConfigToggle
	{
		public FreeFvdForWebDownloaderConfigToggle(bool isEnabled)
			: base(isEnabled)
		{
		}
	}
}
