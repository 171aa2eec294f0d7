using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Dravoto.Tests
{
	/// <summary>
	/// An HttpClient handler that records each request with its body and answers with the given response (200 by default).
	/// </summary>
	public class RecordingHandler : HttpMessageHandler
	{
		private readonly Func<HttpRequestMessage, HttpResponseMessage> _answer;

		public RecordingHandler(Func<HttpRequestMessage, HttpResponseMessage> answer = null)
		{
			_answer = answer ?? (request => new HttpResponseMessage(HttpStatusCode.OK));
		}

		public List<(HttpRequestMessage Request, string Body)> Requests { get; } = new List<(HttpRequestMessage, string)>();

		protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			var body = request.Content == null ? null : await request.Content.ReadAsStringAsync();
			lock (Requests)
			{
				Requests.Add((request, body));
			}
			return _answer(request);
		}
	}
}
