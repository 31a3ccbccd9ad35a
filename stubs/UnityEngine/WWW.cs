// Stand-in for the Unity engine's WWW and WWWForm (the engine is not rebuilt): real HTTP to this machine only, no other network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		readonly List<KeyValuePair<string, byte[]>> fields = new List<KeyValuePair<string, byte[]>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, byte[]>(fieldName, Encoding.UTF8.GetBytes(value ?? ""))); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public void AddBinaryData(string fieldName, byte[] contents) { fields.Add(new KeyValuePair<string, byte[]>(fieldName, contents)); }
		/// <summary>
		/// The file name and MIME type are dropped and binary data goes into the same URL-encoded
		/// body, where Unity switches the form to multipart/form-data.
		/// </summary>
		public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents); }
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType) { AddBinaryData(fieldName, contents); }
		public Dictionary<string, string> headers { get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
		public byte[] data
		{
			get
			{
				var sb = new StringBuilder();
				foreach (var f in fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(Uri.EscapeDataString(f.Key)).Append('=').Append(Uri.EscapeDataString(Encoding.UTF8.GetString(f.Value)));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}

	/// <summary>Runs its request in the background; reading a result (or yielding it in a coroutine) waits for the reply, so a run is repeatable.</summary>
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task task;
		string err;
		byte[] body = new byte[0];
		Dictionary<string, string> replyHeaders = new Dictionary<string, string>();
		Texture2D tex;
		public string url { get; private set; }

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) { err = "Invalid URL"; task = Task.CompletedTask; return; }
			if (uri.IsFile) { task = Task.Run(() => { try { body = File.ReadAllBytes(uri.LocalPath); } catch (Exception e) { err = e.Message; } }); return; }
			// No request is sent to any host but this machine, where Unity would send it:
			// image-like paths give a blank 128 by 128 texture, and the rest give the error "no
			// network".
			if (!uri.IsLoopback)
			{
				string p = uri.AbsolutePath.ToLowerInvariant();
				if (p.EndsWith("/picture") || p.EndsWith(".png") || p.EndsWith(".jpg") || p.EndsWith(".jpeg") || p.EndsWith(".gif")) tex = new Texture2D(128, 128);
				else err = "no network";
				task = Task.CompletedTask;
				return;
			}
			var req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri);
			string contentType = null;
			if (postData != null) req.Content = new ByteArrayContent(postData);
			if (headers != null)
				foreach (var h in headers)
				{
					if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase)) contentType = h.Value;
					else req.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
			if (req.Content != null) req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
			task = Send(req);
		}

		async Task Send(HttpRequestMessage req)
		{
			try
			{
				using (HttpResponseMessage res = await client.SendAsync(req).ConfigureAwait(false))
				{
					body = await res.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					var h = new Dictionary<string, string> { { "STATUS", "HTTP/1.1 " + (int)res.StatusCode + " " + res.ReasonPhrase } };
					foreach (var kv in res.Headers) h[kv.Key.ToUpperInvariant()] = string.Join(", ", kv.Value);
					foreach (var kv in res.Content.Headers) h[kv.Key.ToUpperInvariant()] = string.Join(", ", kv.Value);
					replyHeaders = h;
					if (!res.IsSuccessStatusCode) err = (int)res.StatusCode + " " + res.ReasonPhrase;
				}
			}
			catch (Exception e) { err = e is TaskCanceledException ? "Request timeout" : e.Message; }
		}

		void Wait() { try { task.Wait(); } catch (AggregateException) { } }

		public override bool keepWaiting { get { Wait(); return false; } }
		/// <summary>
		/// Reading isDone waits for the reply, so it is always true and progress is always 1, where
		/// Unity returns at once and reports progress as the request runs.
		/// </summary>
		public bool isDone { get { Wait(); return true; } }
		public float progress { get { return isDone ? 1f : 0f; } }
		public float uploadProgress { get { return isDone ? 1f : 0f; } }
		public string error { get { Wait(); return err; } }
		public byte[] bytes { get { Wait(); return body; } }
		public int bytesDownloaded { get { return bytes.Length; } }
		public string text { get { Wait(); return Encoding.UTF8.GetString(body); } }
		public Dictionary<string, string> responseHeaders { get { Wait(); return replyHeaders; } }
		public Texture2D texture
		{
			get
			{
				Wait();
				if (tex != null) return tex;
				var t = new Texture2D(2, 2);
				if (err == null) t.LoadImage(body);
				return t;
			}
		}
		public Texture2D textureNonReadable { get { return texture; } }
		public void LoadImageIntoTexture(Texture2D target) { Wait(); if (err == null) target.LoadImage(body); }
		/// <summary>
		/// This gives an empty clip and ignores the reply body.
		/// </summary>
		public AudioClip GetAudioClip() { return new AudioClip(); }
		public AudioClip GetAudioClip(bool threeD) { return new AudioClip(); }
		public AudioClip GetAudioClip(bool threeD, bool stream) { return new AudioClip(); }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? ""); }
		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s ?? ""); }
		public void Dispose() { }
	}
}
