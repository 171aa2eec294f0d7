/*
 * Lets any string start a FluentUri chain, as in text.AsUri().AddOrReplaceParam(name, value).
 */
namespace Toolbox.UriTools
{
	public static class UriExtensions
	{
		public static FluentUri AsUri(this string uri)
		{
			return new FluentUri(uri);
		}
	}
}
