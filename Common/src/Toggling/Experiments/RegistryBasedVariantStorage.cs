using Common.Tools;

namespace Toggling.Experiments
{
	/// <summary>
	/// Keeps each experiment's dealt variant as a registry value named after the experiment.
	/// </summary>
	public class RegistryBasedVariantStorage
	{
		private readonly IRegedit _regedit;

		public RegistryBasedVariantStorage(IRegedit regedit)
		{
			_regedit = regedit;
		}

		/// <summary>
		/// The stored variant, or null when none is stored.
		/// </summary>
		public string GetVariant(string experimentName)
		{
			using (var session = _regedit.OpenReadonlySession())
			{
				return session.GetValue<string>(experimentName, null);
			}
		}

		public void SaveVariant(string experimentName, string variant)
		{
			using (var session = _regedit.OpenSession())
			{
				session.SetValue(experimentName, variant);
			}
		}
	}
}
