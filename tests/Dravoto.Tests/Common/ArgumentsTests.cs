/*
 * Checks that Arguments.Parse turns a command line into keys, as the test expects: text after '='
 * becomes the key's value, a bare key is present with a null value, and a missing key is absent
 * and reads as null through the indexer.
 */
using Common.Tools;
using Xunit;

namespace Dravoto.Tests.Common
{
	public class ArgumentsTests
	{
		[Theory]
		[InlineData("C:\\ProductUpdater.exe /FirstNotificationDelay=30 /UnsubscribeOfferDelay=5", "FirstNotificationDelay", true, "30")]
		[InlineData("C:\\ProductUpdater.exe /FirstNotificationDelay", "FirstNotificationDelay", true, null)]
		[InlineData("C:\\ProductUpdater.exe /UnsubscribeOfferDelay=5", "FirstNotificationDelay", false, null)]
		public void Parse_KeepsEachKeyWithItsTextValue(string commandLine, string key, bool present, string value)
		{
			var arguments = Arguments.Parse(commandLine);

			Assert.Equal(present, arguments.ArgumentDictionary.ContainsKey(key));
			Assert.Equal(value, arguments[key]);
		}
	}
}
