namespace Common.Tools.License
{
	/// <summary>
	/// Keeps the pack's licence key. Supplied by the library's caller.
	/// </summary>
	public interface ILicenseStorage
	{
		string Read();
		void Save(string key);
		void Delete();
	}
}
