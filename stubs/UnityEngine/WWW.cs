// Stand-in for the game engine's WWW and WWWForm: a real HTTP request, made at once in the constructor
// (isDone is true when it returns) so that frames stay deterministic. A request for any *.example host
// goes to EngineHost.ServerUrl (path and query kept) with the header X-Forwarded-Host: <host>. With no server
// set there is no network: every request fails at once, as the engine's does on a device with no network.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	//----------------------------------------------------------------------------
	public sealed class WWWForm
	{
		List<KeyValuePair<string, string>> mFields = new List<KeyValuePair<string, string>>();
		Hashtable mHeaders = new Hashtable();

		public void AddField(string fieldName, string value) { mFields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public Hashtable headers { get { return mHeaders; } }

		// application/x-www-form-urlencoded
		public byte[] data
		{
			get
			{
				StringBuilder b = new StringBuilder();
				foreach (KeyValuePair<string, string> f in mFields)
				{
					if (b.Length > 0) b.Append('&');
					b.Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(f.Value));
				}
				return Encoding.UTF8.GetBytes(b.ToString());
			}
		}
	}

	//----------------------------------------------------------------------------
	public sealed class WWW
	{
		static readonly HttpClient sClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		byte[] mBytes = new byte[0];
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		public byte[] bytes { get { return mBytes; } }
		public string text { get { return Encoding.UTF8.GetString(mBytes).TrimStart('\uFEFF'); } }

		public WWW(string url) { Send(url, null, null); }
		public WWW(string url, WWWForm form) { Send(url, form == null ? null : form.data, form == null ? null : form.headers); }
		public WWW(string url, byte[] postData, Hashtable headers) { Send(url, postData, headers); }

		void Send(string address, byte[] postData, Hashtable headers)
		{
			try
			{
				Uri uri = new Uri(address);
				string host = null;
				if (string.IsNullOrEmpty(EngineHost.ServerUrl)) throw new HttpRequestException("Cannot resolve destination host");
				if (uri.Host.EndsWith(".example", StringComparison.OrdinalIgnoreCase))
				{
					host = uri.Host;
					uri = new Uri(EngineHost.ServerUrl.TrimEnd('/') + uri.PathAndQuery);
				}
				HttpRequestMessage req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, uri);
				if (host != null) req.Headers.TryAddWithoutValidation("X-Forwarded-Host", host);
				string contentType = "application/x-www-form-urlencoded";
				if (headers != null)
					foreach (DictionaryEntry h in headers)
					{
						if (string.Equals((string)h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = Convert.ToString(h.Value);
						else req.Headers.TryAddWithoutValidation((string)h.Key, Convert.ToString(h.Value));
					}
				if (postData != null)
				{
					req.Content = new ByteArrayContent(postData);
					req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType);
				}
				using (HttpResponseMessage res = sClient.Send(req))
				{
					mBytes = res.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					if (!res.IsSuccessStatusCode) error = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			EngineHost.Log("[www] " + (postData == null ? "GET " : "POST ") + address + (error != null ? " -> " + error : ""));
		}

		// 空白は +, 英数字と -_. 以外は UTF-8 の %xx (小文字)
		public static string EscapeURL(string s)
		{
			if (s == null) return null;
			StringBuilder b = new StringBuilder();
			foreach (byte c in Encoding.UTF8.GetBytes(s))
			{
				if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.') b.Append((char)c);
				else if (c == ' ') b.Append('+');
				else b.Append('%').Append(c.ToString("x2"));
			}
			return b.ToString();
		}

	}
}
