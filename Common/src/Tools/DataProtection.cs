using System;
using System.Text;

namespace Common.Tools
{
	/// <summary>
	/// The encoding of values kept in the registry: Base64 of their UTF-8 bytes.
	/// </summary>
	public static class DataProtection
	{
		public static string EncodeString(string value)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(value));
		}

		public static string DecodeString(string value)
		{
			return Encoding.UTF8.GetString(Convert.FromBase64String(value));
		}
	}
}
