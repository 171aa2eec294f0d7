using System;

namespace Common.Tools
{
	/// <summary>
	/// Stand-in: the protection that the products put on the values they keep in the registry is not
	/// reproduced here, so nothing is encoded or decoded.
	/// </summary>
	public static class DataProtection
	{
		public static string EncodeString(string value)
		{
			throw new NotSupportedException("The products' registry protection is not reproduced.");
		}

		public static string DecodeString(string value)
		{
			throw new NotSupportedException("The products' registry protection is not reproduced.");
		}
	}
}
