/*
 * Always reports ApplicationEnvironment.Staging to whatever reads the environment.
 */
using Common.Tools;

namespace Example
{
	public class StagingEnvironment : IEnvironmentProvider
	{
		public ApplicationEnvironment GetEnvironment() => ApplicationEnvironment.Staging;
	}
}
