namespace SplitTesting
{
	public class SplitTestGroup
	{
		public SplitTestGroup(string groupName)
		{
			GroupName = groupName;
		}

		/// <summary>
		/// The group of a user who takes no part in the split test.
		/// </summary>
		public static SplitTestGroup None { get; } = new SplitTestGroup("none");

		public string GroupName { get; }

		public override string ToString() => GroupName;
	}
}
