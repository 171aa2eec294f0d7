/*
 * Reads the Environment registry value through a read-only IRegedit session and parses it ignoring
 * case, so "staging" gives Staging. A missing key, a missing value or text that does not parse
 * gives Production.
 */
using System;

namespace Common.Tools
{
	public class EnvironmentProvider : IEnvironmentProvider
	{
		private const string EnvironmentValueName = "Environment";

		private readonly IRegedit _regedit;

		public EnvironmentProvider(IRegedit regedit)
		{
			_regedit = regedit;
		}

		public ApplicationEnvironment GetEnvironment()
		{
			using (var session = _regedit.OpenReadonlySession())
			{
				return Enum.TryParse(session.GetValue(EnvironmentValueName, string.Empty), true, out ApplicationEnvironment environment)
					? environment
					: ApplicationEnvironment.Production;
			}
		}
	}
}
