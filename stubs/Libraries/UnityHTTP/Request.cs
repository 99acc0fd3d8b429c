// Stand-in for UnityHTTP: written from the callers in src/, not the real library.
// Request sends through .NET's HttpClient on a worker task; the caller polls isDone, then reads
// exception or response. Cookies are shared by all requests (static cookies). For https, a
// certificate that does not validate is accepted only when the host is a loopback address (the
// game server stand-in on this machine).
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Security;
using System.Threading;
using System.Threading.Tasks;

namespace HTTP
{
public class Headers
{
	readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

	public ICollection<string> Keys { get { return values.Keys; } }
	public string Get(string name) { string v; return values.TryGetValue(name, out v) ? v : null; }
	public void Set(string name, string value)
	{
		if(value == null) values.Remove(name);
		else values[name] = value;
	}
}

public class Response
{
	public int status;
	public string message;
	public Headers headers = new Headers();
	public byte[] Bytes = new byte[0];
	public string Text { get { return System.Text.Encoding.UTF8.GetString(Bytes); } }
}

public class Request
{
	public static CookieContainer cookies = new CookieContainer();

	public string method;
	public Uri uri;
	public byte[] bytes;
	public Headers headers = new Headers();
	public bool enableKeepAlive = true;
	public int connectTimeout = 100000;
	public volatile bool isDone;
	public Exception exception;
	public Response response;

	readonly CancellationTokenSource cancel = new CancellationTokenSource();

	public Request(string method, string uri) : this(method, uri, null) { }
	public Request(string method, string uri, byte[] bytes)
	{
		this.method = method;
		this.uri = new Uri(uri);
		this.bytes = bytes;
	}

	public void Send()
	{
		isDone = false;
		exception = null;
		response = null;
		Task.Run(Run);
	}

	public void Abort() { cancel.Cancel(); }

	static bool AcceptCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate cert,
		System.Security.Cryptography.X509Certificates.X509Chain chain, SslPolicyErrors errors)
	{
		if(errors == SslPolicyErrors.None) return true;
		IPAddress address;
		var host = ((SslStream)sender).TargetHostName;
		return host == "localhost" || (IPAddress.TryParse(host, out address) && IPAddress.IsLoopback(address));
	}

	async Task Run()
	{
		try {
			var handler = new SocketsHttpHandler {
				CookieContainer = cookies,
				ConnectTimeout = TimeSpan.FromMilliseconds(connectTimeout),
				SslOptions = new SslClientAuthenticationOptions { RemoteCertificateValidationCallback = AcceptCertificate },
			};
			using(var client = new HttpClient(handler)) {
				client.Timeout = Timeout.InfiniteTimeSpan;
				var message = new HttpRequestMessage(new HttpMethod(method), uri);
				message.Headers.ConnectionClose = !enableKeepAlive;
				if(bytes != null) message.Content = new ByteArrayContent(bytes);
				foreach(var key in headers.Keys) {
					if(!message.Headers.TryAddWithoutValidation(key, headers.Get(key)) && message.Content != null)
						message.Content.Headers.TryAddWithoutValidation(key, headers.Get(key));
				}
				var reply = await client.SendAsync(message, cancel.Token);
				var result = new Response { status = (int)reply.StatusCode, message = reply.ReasonPhrase };
				foreach(var h in reply.Headers) result.headers.Set(h.Key, string.Join(", ", h.Value));
				foreach(var h in reply.Content.Headers) result.headers.Set(h.Key, string.Join(", ", h.Value));
				result.Bytes = await reply.Content.ReadAsByteArrayAsync(cancel.Token);
				response = result;
			}
		} catch(Exception e) {
			exception = e;
		} finally {
			isDone = true;
		}
	}
}
}
