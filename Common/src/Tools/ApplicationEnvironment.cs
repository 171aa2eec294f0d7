/*
 * The two environments EnvironmentProvider can report; Production is its fallback.
 */
namespace Common.Tools
{
	public enum ApplicationEnvironment
	{
		Production,
		Staging
	}
}
