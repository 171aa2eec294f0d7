using System.Globalization;

namespace Common.Tools
{
	/// <summary>
	/// The user's country as a two-letter code, taken from the region the system is set to.
	/// </summary>
	public class GeoIpDataGetter
	{
		public static GeoIpDataGetter Instance { get; } = new GeoIpDataGetter();

		public string CurrentCountry => RegionInfo.CurrentRegion.TwoLetterISORegionName;
	}
}
