/*
 * IHttpClient over one HttpClient kept for this object's life; a GET returns the body as text.
 */
using System.Net.Http;
using System.Threading.Tasks;

namespace Common.Tools.Web
{
	public class CustomHttpClient : IHttpClient
	{
		private readonly HttpClient _client = new HttpClient();

		public Task<string> GetStringAsync(string url)
		{
			return _client.GetStringAsync(url);
		}
	}
}
