/*
 * Defines one group, Enabled, as a single static instance named "enabled".
 */
namespace SplitTesting.Tests
{
	public class AdvancedCrossSaleSplitTest
	{
		public static class Groups
		{
			public static SplitTestGroup Enabled { get; } = new SplitTestGroup("enabled");
		}
	}
}
