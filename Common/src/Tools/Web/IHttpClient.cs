/*
 * Fetches the body of a GET request to the url as text.
 */
using System.Threading.Tasks;

namespace Common.Tools.Web
{
	public interface IHttpClient
	{
		Task<string> GetStringAsync(string url);
	}
}
