namespace Common.Features
{
	/// <summary>
	/// A business feature the library's caller supplies.
	/// </summary>
	public interface IBusinessFeature
	{
	}
}
