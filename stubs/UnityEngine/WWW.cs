// Stand-in for the Unity engine (UnityEngine): WWW, a real HTTP request (HttpClient: GET, or POST of a form
// or of bytes with headers) or a file:// read, done in the background; isDone turns true when it ends.
// error is null on success, else the failure or "<code> <reason>". A server with a self-signed
// certificate is accepted only on a loopback address.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
/// <summary>
/// Fetches a URL on a thread-pool task that stores the body, headers and error and only then sets
/// the volatile done flag, which the result getters check before exposing anything, so a reader
/// never sees half-written results.
/// </summary>
public class WWW : IDisposable
{
	static readonly HttpClient client_ = new HttpClient(new SocketsHttpHandler {
		UseCookies = false,
		SslOptions = new SslClientAuthenticationOptions {
			RemoteCertificateValidationCallback = (sender, cert, chain, errors) =>
				errors == SslPolicyErrors.None || sender is SslStream s && IsLoopback(s.TargetHostName)
		}
	}) { Timeout = TimeSpan.FromSeconds(60) };
	static bool IsLoopback(string host)
	{
		IPAddress ip;
		return host == "localhost" || IPAddress.TryParse(host.Trim('[', ']'), out ip) && IPAddress.IsLoopback(ip);
	}

	readonly CancellationTokenSource cancel_ = new CancellationTokenSource();
	volatile bool done_;
	byte[] bytes_ = new byte[0];
	string error_;
	Dictionary<string, string> headers_ = new Dictionary<string, string>();
	AssetBundle bundle_;

	public string url { get; private set; }
	public bool isDone { get { return done_; } }
	/// <summary>
	/// Progress jumps from 0 straight to 1 in this stub, while Unity reports fractions as the
	/// transfer goes on.
	/// </summary>
	public float progress { get { return done_ ? 1f : 0f; } }
	public float uploadProgress { get { return done_ ? 1f : 0f; } }
	public int bytesDownloaded { get { return done_ ? bytes_.Length : 0; } }
	public string error { get { return done_ ? error_ : null; } }
	public byte[] bytes { get { return done_ ? bytes_ : new byte[0]; } }
	public int size { get { return bytes.Length; } }
	public string text { get { return done_ ? new UTF8Encoding(false).GetString(bytes_).TrimStart('\uFEFF') : ""; } }
	public Dictionary<string, string> responseHeaders { get { return done_ ? headers_ : new Dictionary<string, string>(); } }
	public AssetBundle assetBundle { get { if (bundle_ == null && done_ && error_ == null) bundle_ = AssetBundle.CreateFromMemoryImmediate(bytes_); return bundle_; } }

	public WWW(string url) { Start(url, null, null); }
	public WWW(string url, WWWForm form) { Start(url, form.data, form.headers); }
	public WWW(string url, byte[] postData) { Start(url, postData, null); }
	public WWW(string url, byte[] postData, Dictionary<string, string> headers) { Start(url, postData, headers); }
	public WWW(string url, byte[] postData, Hashtable headers)
	{
		var h = new Dictionary<string, string>();
		if (headers != null) foreach (DictionaryEntry e in headers) h[e.Key.ToString()] = e.Value?.ToString();
		Start(url, postData, h);
	}

	/// <summary>
	/// The version and crc are ignored and nothing is cached in this stub, unlike Unity, which
	/// keeps the bundle in its cache.
	/// </summary>
	public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }
	public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }
	public static string EscapeURL(string s) { return WWWForm.Escape(s, Encoding.UTF8); }
	public static string EscapeURL(string s, Encoding e) { return WWWForm.Escape(s, e); }
	public static string UnEscapeURL(string s) { return WebUtility.UrlDecode(s); }
	/// <summary>
	/// The encoding argument is ignored in this stub; Unity decodes with it.
	/// </summary>
	public static string UnEscapeURL(string s, Encoding e) { return WebUtility.UrlDecode(s); }

	void Start(string url, byte[] post, Dictionary<string, string> headers)
	{
		this.url = url;
		Task.Run(async () => {
			try {
				await Run(url, post, headers);
			} catch (Exception e) {
				error_ = e is TaskCanceledException ? "Request timeout" : e.InnerException?.Message ?? e.Message;
			}
			done_ = true;
		});
	}

	async Task Run(string url, byte[] post, Dictionary<string, string> headers)
	{
		Uri uri = new Uri(url);
		if (uri.IsFile) {
			if (!File.Exists(uri.LocalPath)) { error_ = "Couldn't open file " + uri.LocalPath; return; }
			bytes_ = await File.ReadAllBytesAsync(uri.LocalPath, cancel_.Token);
			return;
		}
		var req = new HttpRequestMessage(post == null ? HttpMethod.Get : HttpMethod.Post, uri);
		string type = "application/x-www-form-urlencoded";
		if (post != null) req.Content = new ByteArrayContent(post);
		if (headers != null)
			foreach (var kv in headers) {
				if (string.Equals(kv.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) type = kv.Value;
				else if (!req.Headers.TryAddWithoutValidation(kv.Key, kv.Value)) req.Content?.Headers.TryAddWithoutValidation(kv.Key, kv.Value);
			}
		if (req.Content != null) req.Content.Headers.TryAddWithoutValidation("Content-Type", type);
		using (HttpResponseMessage res = await client_.SendAsync(req, cancel_.Token)) {
			bytes_ = await res.Content.ReadAsByteArrayAsync(cancel_.Token);
			var h = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			h["STATUS"] = "HTTP/" + res.Version + " " + (int)res.StatusCode + " " + res.ReasonPhrase;
			foreach (var kv in res.Headers) h[kv.Key] = string.Join(", ", kv.Value);
			foreach (var kv in res.Content.Headers) h[kv.Key] = string.Join(", ", kv.Value);
			headers_ = h;
			if ((int)res.StatusCode >= 400) error_ = (int)res.StatusCode + " " + res.ReasonPhrase;
		}
	}

	public void Dispose() { if (!done_) cancel_.Cancel(); }
}
}
