/*
 * Exposes an experiment's variant and first-launch flag; TVariant is covariant.
 */
namespace Toggling.Experiments
{
	public interface IExperiment<out TVariant>
	{
		bool IsFirstLaunched { get; }

		TVariant Variant { get; }
	}
}
