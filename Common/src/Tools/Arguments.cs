using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Common.Tools
{
	/// <summary>
	/// Arguments of the form /Key=Value and /Key (whose value is null). Keys ignore case; values
	/// stay strings. Words without a leading slash, such as the program path, are skipped.
	/// </summary>
	public class Arguments
	{
		private static readonly Regex Word = new Regex("(?:\"[^\"]*\"|[^\\s\"])+");

		public IDictionary<string, object> ArgumentDictionary { get; } = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

		public object this[string key] => ArgumentDictionary.TryGetValue(key, out var value) ? value : null;

		public static Arguments Parse(string commandLine)
		{
			var arguments = new Arguments();
			foreach (Match match in Word.Matches(commandLine ?? string.Empty))
			{
				var word = match.Value.Replace("\"", string.Empty);
				if (!word.StartsWith("/"))
				{
					continue;
				}

				var separator = word.IndexOf('=');
				if (separator < 0)
				{
					arguments.ArgumentDictionary[word.Substring(1)] = null;
				}
				else
				{
					arguments.ArgumentDictionary[word.Substring(1, separator - 1)] = word.Substring(separator + 1);
				}
			}

			return arguments;
		}
	}
}
