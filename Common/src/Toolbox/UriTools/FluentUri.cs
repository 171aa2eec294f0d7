/*
 * Wraps a UriBuilder so query parameters can be added or replaced in a chain of calls, then read
 * back as a Uri by Please.
 */
using System;
using System.Web;

namespace Toolbox.UriTools
{
	public class FluentUri
	{
		private readonly UriBuilder _builder;

		public FluentUri(string uri)
		{
			_builder = new UriBuilder(uri);
		}

		public FluentUri AddOrReplaceParam(string name, string value)
		{
			var query = HttpUtility.ParseQueryString(_builder.Query);
			query[name] = value;
			_builder.Query = query.ToString();
			return this;
		}

		public Uri Please()
		{
			return _builder.Uri;
		}
	}
}
