/*
 * A distinct ConfigToggle type whose constructor hands its enabled flag to the base.
 */
namespace Toggling
{
	public class FreeFvdConfigToggle : ConfigToggle
	{
		public FreeFvdConfigToggle(bool isEnabled)
			: base(isEnabled)
		{
		}
	}
}
