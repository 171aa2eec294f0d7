using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Dravoto.Tests.Payments
{
	/// <summary>Records each request and answers it without leaving the process.</summary>
	public class AnsweringHandler : HttpMessageHandler
	{
		private readonly Func<HttpRequestMessage, HttpResponseMessage> _answer;

		public AnsweringHandler(Func<HttpRequestMessage, HttpResponseMessage> answer)
		{
			_answer = answer;
		}

		public List<HttpRequestMessage> Requests { get; } = new List<HttpRequestMessage>();

		protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
		{
			Requests.Add(request);
			return Task.FromResult(_answer(request));
		}
	}
}
