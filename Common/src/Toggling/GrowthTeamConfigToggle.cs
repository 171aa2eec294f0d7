/*
 * A distinct ConfigToggle type whose constructor hands its enabled flag to the base.
 */
namespace Toggling
{
	public class GrowthTeamConfigToggle : ConfigToggle
	{
		public GrowthTeamConfigToggle(bool isEnabled)
			: base(isEnabled)
		{
		}
	}
}
