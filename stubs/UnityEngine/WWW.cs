// Stand-in for Unity's WWW (engine not included): an HTTP GET or POST through HttpClient, answered in the background.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Sends through one shared HttpClient on a background task instead of Unity's engine
	/// networking.
	/// </summary>
	public class WWW : IDisposable
	{
		private static readonly HttpClient _client = new HttpClient();

		private readonly Task _task;
		private byte[] _bytes = new byte[0];
		private string _error;

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			_task = Send(url, postData, headers);
		}

		private async Task Send(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
				string contentType = "application/x-www-form-urlencoded";
				if (headers != null && headers.ContainsKey("Content-Type"))
					contentType = headers["Content-Type"];
				if (postData != null)
				{
					request.Content = new ByteArrayContent(postData);
					request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
				}
				if (headers != null)
				{
					foreach (KeyValuePair<string, string> h in headers)
					{
						if (h.Key != "Content-Type")
							request.Headers.TryAddWithoutValidation(h.Key, h.Value);
					}
				}
				using (HttpResponseMessage response = await _client.SendAsync(request).ConfigureAwait(false))
				{
					_bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (!response.IsSuccessStatusCode)
						_error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				_error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
		}

		public bool isDone { get { return _task.IsCompleted; } }
		public string error { get { return isDone ? _error : null; } }

		public string text
		{
			get
			{
				if (!isDone)
					return "";
				int skip = _bytes.Length >= 3 && _bytes[0] == 0xEF && _bytes[1] == 0xBB && _bytes[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(_bytes, skip, _bytes.Length - skip);
			}
		}

		/// <summary>
		/// Empty here, unlike Unity's WWW, whose Dispose aborts the request and frees it; here the
		/// task keeps running after Dispose.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
