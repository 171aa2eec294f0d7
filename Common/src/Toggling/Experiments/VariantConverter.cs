using System;

namespace Toggling.Experiments
{
	/// <summary>
	/// Converts a variant to the text that is stored and back.
	/// </summary>
	public class VariantConverter<TVariant> where TVariant : struct
	{
		public string ConvertToString(TVariant variant)
		{
			return variant.ToString();
		}

		public bool TryConvertFromString(string value, out TVariant variant)
		{
			return Enum.TryParse(value, out variant);
		}
	}
}
