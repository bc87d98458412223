// Stand-in for Unity's WWW: reads file:// URLs at once and makes real HTTP requests to this machine (GET, or POST
// with post data or a form) through HttpClient in the background; a coroutine that yields it
// waits until isDone (EngineHost waits on IEngineWait).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IEngineWait, IDisposable
	{
		private static readonly HttpClient s_Client = new HttpClient();

		private readonly string m_Url;
		private Task m_Request;
		private byte[] m_Bytes = new byte[0];
		private string m_Error;
		private Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();

		public WWW(string url) : this(url, null, null) { }

		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }

		public WWW(string url, byte[] postData) : this(url, postData, null) { }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			m_Url = url;
			if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				ReadFile(url);
				m_Request = Task.CompletedTask;
			}
			else if (Uri.TryCreate(url, UriKind.Absolute, out Uri uri) && !uri.IsLoopback)
			{
				// This machine reaches no host but itself: the game's servers are pointed here by Resources/conf.
				m_Error = "Cannot resolve destination host";
				m_Request = Task.CompletedTask;
			}
			else
			{
				m_Request = Task.Run(() => Send(url, postData, headers));
			}
		}

		private void ReadFile(string url)
		{
			string path = Uri.UnescapeDataString(url.Substring("file://".Length));
			try
			{
				m_Bytes = File.ReadAllBytes(path);
			}
			catch (Exception)
			{
				m_Error = "Couldn't open file " + path;
			}
		}

		private async Task Send(string url, byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				using (HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url))
				{
					string contentType = "application/x-www-form-urlencoded";
					if (headers != null)
					{
						foreach (KeyValuePair<string, string> header in headers)
						{
							if (string.Equals(header.Key, "Content-Type", StringComparison.OrdinalIgnoreCase))
							{
								contentType = header.Value;
							}
							else
							{
								request.Headers.TryAddWithoutValidation(header.Key, header.Value);
							}
						}
					}
					if (postData != null)
					{
						request.Content = new ByteArrayContent(postData);
						request.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
					}
					using (HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false))
					{
						byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						Dictionary<string, string> received = new Dictionary<string, string>();
						received["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
						foreach (KeyValuePair<string, IEnumerable<string>> header in response.Headers)
						{
							received[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
						}
						foreach (KeyValuePair<string, IEnumerable<string>> header in response.Content.Headers)
						{
							received[header.Key.ToUpperInvariant()] = string.Join(", ", header.Value);
						}
						m_ResponseHeaders = received;
						m_Bytes = body;
						if (!response.IsSuccessStatusCode)
						{
							m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
						}
					}
				}
			}
			catch (Exception e)
			{
				m_Error = e is HttpRequestException ? "Cannot connect to destination host" : e.Message;
			}
		}

		public string url { get { return m_Url; } }
		// Frames run faster than the clock, so the first look at a request waits for its answer
		// (up to 10 s): it is done within the frame that asks, whatever the machine's speed.
		public bool isDone { get { m_Request.Wait(10000); return m_Request.IsCompleted; } }
		public float progress { get { return isDone ? 1f : 0f; } }

		// Null while loading and when the request succeeded.
		public string error { get { return isDone ? m_Error : null; } }

		public byte[] bytes { get { return isDone ? m_Bytes : new byte[0]; } }

		public Dictionary<string, string> responseHeaders { get { return isDone ? m_ResponseHeaders : new Dictionary<string, string>(); } }

		public string text
		{
			get
			{
				if (!isDone)
				{
					return string.Empty;
				}
				byte[] data = m_Bytes;
				int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(data, skip, data.Length - skip);
			}
		}

		// A new texture of the downloaded image each time it is read.
		public Texture2D texture
		{
			get
			{
				Texture2D result = new Texture2D(2, 2);
				LoadImageIntoTexture(result);
				return result;
			}
		}

		public void LoadImageIntoTexture(Texture2D tex)
		{
			if (isDone && tex != null)
			{
				tex.LoadImage(m_Bytes);
			}
		}

		public void Dispose() { }

		public static string EscapeURL(string s)
		{
			return WebUtility.UrlEncode(s);
		}

		public static string UnEscapeURL(string s)
		{
			return WebUtility.UrlDecode(s);
		}
	}
}
