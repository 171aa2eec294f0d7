using System;
using System.Collections.Generic;

namespace SplitTesting
{
	/// <summary>
	/// The group this user was assigned to in each split test; None where the user takes no part.
	/// </summary>
	public static class SplitTests
	{
		private static readonly Dictionary<Type, SplitTestGroup> Groups = new Dictionary<Type, SplitTestGroup>();

		public static void Assign<TSplitTest>(SplitTestGroup group)
		{
			lock (Groups)
			{
				Groups[typeof(TSplitTest)] = group;
			}
		}

		public static SplitTestGroup GetSplitTestGroupFor<TSplitTest>()
		{
			lock (Groups)
			{
				return Groups.TryGetValue(typeof(TSplitTest), out var group) ? group : SplitTestGroup.None;
			}
		}
	}
}
