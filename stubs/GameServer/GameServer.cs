// Stand-in for the game's server: a plain in-memory server that lets the client's code run.
// It listens on 127.0.0.1 only and answers http and https on the same port (a first byte of 0x16 is a
// TLS ClientHello; the certificate is self-signed and made at start). The client's calls are
// GET /socialsv/NAME.do?form (or ?param=... when the client encrypts its form with ServerParamsUtil);
// answers are flat JSON (res_code 0, else a msg). The asset list and the files it lists are served under /assets/.
// The state is seeded from seed.json beside the program; the endpoint handlers are in Handlers.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

public class GameServer
{
	TcpListener listener;
	X509Certificate2 cert;
	readonly List<TcpClient> clients = new List<TcpClient>();
	public int Port { get; private set; }
	public Store State { get; private set; }

	public void Start(int port, string seedPath = null)
	{
		State = new Store(seedPath ?? Path.Combine(AppContext.BaseDirectory, "seed.json"));
		cert = MakeCertificate();
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Port = ((IPEndPoint)listener.LocalEndpoint).Port;
		Task.Run(AcceptLoop);
	}

	public void Stop()
	{
		listener?.Stop();
		lock (clients) {
			foreach (var c in clients) c.Close();
			clients.Clear();
		}
	}

	static X509Certificate2 MakeCertificate()
	{
		using var rsa = RSA.Create(2048);
		var req = new CertificateRequest("CN=127.0.0.1", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
		var san = new SubjectAlternativeNameBuilder();
		san.AddIpAddress(IPAddress.Loopback);
		san.AddDnsName("localhost");
		req.CertificateExtensions.Add(san.Build());
		using var c = req.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(1));
		return X509CertificateLoader.LoadPkcs12(c.Export(X509ContentType.Pfx), null);
	}

	async Task AcceptLoop()
	{
		while (true) {
			TcpClient c;
			try { c = await listener.AcceptTcpClientAsync(); } catch { return; }
			lock (clients) clients.Add(c);
			_ = Task.Run(() => Serve(c));
		}
	}

	void Serve(TcpClient c)
	{
		try {
			var first = new byte[1];
			if (c.Client.Receive(first, SocketFlags.Peek) < 1) return;
			Stream s = c.GetStream();
			string scheme = "http";
			if (first[0] == 0x16) {
				var ssl = new SslStream(s);
				ssl.AuthenticateAsServer(cert, false, false);
				s = ssl;
				scheme = "https";
			}
			while (ServeOne(s, scheme)) { }
		} catch (Exception) {
		} finally {
			lock (clients) clients.Remove(c);
			c.Close();
		}
	}

	static string ReadLine(Stream s)
	{
		var sb = new StringBuilder();
		int b;
		while ((b = s.ReadByte()) >= 0) {
			if (b == '\n') return sb.ToString().TrimEnd('\r');
			sb.Append((char)b);
		}
		return sb.Length > 0 ? sb.ToString() : null;
	}

	// One request and its answer; false when the connection is to be closed.
	bool ServeOne(Stream s, string scheme)
	{
		string line = ReadLine(s);
		if (string.IsNullOrEmpty(line)) return false;
		var parts = line.Split(' ');
		if (parts.Length != 3) return false;
		var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		string h;
		while (!string.IsNullOrEmpty(h = ReadLine(s))) {
			int i = h.IndexOf(':');
			if (i > 0) headers[h.Substring(0, i).Trim()] = h.Substring(i + 1).Trim();
		}
		string body = "";
		// Only a body sized by Content-Length is read here; HTTP/1.1 also lets a client send a
		// chunked body, which this stub does not decode, so those bytes are left on the stream and
		// are read as the next request line.
		if (headers.TryGetValue("Content-Length", out var len) && int.TryParse(len, out int n) && n > 0) {
			var buf = new byte[n];
			int got = 0;
			while (got < n) {
				int r = s.Read(buf, got, n - got);
				if (r <= 0) return false;
				got += r;
			}
			body = Encoding.ASCII.GetString(buf);
		}
		headers.TryGetValue("Connection", out var conn);
		bool keep = parts[2] == "HTTP/1.1" ? !"close".Equals(conn, StringComparison.OrdinalIgnoreCase)
			: "keep-alive".Equals(conn, StringComparison.OrdinalIgnoreCase);

		string target = parts[1];
		int q = target.IndexOf('?');
		string path = q < 0 ? target : target.Substring(0, q);
		string query = q < 0 ? "" : target.Substring(q + 1);
		if (body.Length > 0) query = query.Length > 0 ? query + "&" + body : body;
		headers.TryGetValue("Host", out var host);
		headers.TryGetValue("Cookie", out var cookie);

		var reply = Handle(path, query, host ?? "127.0.0.1:" + Port, cookie);
		var head = new StringBuilder();
		head.Append("HTTP/1.1 ").Append(reply.Status).Append(reply.Status == 200 ? " OK" : " Not Found").Append("\r\n");
		head.Append("Content-Type: ").Append(reply.ContentType).Append("\r\n");
		head.Append("Content-Length: ").Append(reply.Body.Length).Append("\r\n");
		if (reply.SetCookie != null) head.Append("Set-Cookie: ").Append(reply.SetCookie).Append("\r\n");
		head.Append("Connection: ").Append(keep ? "keep-alive" : "close").Append("\r\n\r\n");
		var hb = Encoding.ASCII.GetBytes(head.ToString());
		s.Write(hb, 0, hb.Length);
		s.Write(reply.Body, 0, reply.Body.Length);
		s.Flush();
		return keep;
	}

	public class Reply
	{
		public int Status = 200;
		public string ContentType = "application/json; charset=utf-8";
		public byte[] Body;
		public string SetCookie;
	}

	public const string SessionCookie = "GSSESSION";

	Reply Handle(string path, string query, string host, string cookie)
	{
		const string prefix = "/socialsv/";
		if (path.StartsWith("/assets/")) {
			string text = State.AssetList(path.Substring("/assets/".Length));
			if (text == null) return new Reply { Status = 404, ContentType = "text/plain", Body = Array.Empty<byte>() };
			return new Reply { ContentType = "text/plain; charset=utf-8", Body = Encoding.UTF8.GetBytes(text) };
		}
		if (!path.StartsWith(prefix) || !path.EndsWith(".do") || !Handlers.Table.TryGetValue(path.Substring(prefix.Length, path.Length - prefix.Length - 3), out var handler))
			return new Reply { Status = 404, ContentType = "text/plain", Body = Array.Empty<byte>() };

		string session = null;
		foreach (var kv in (cookie ?? "").Split(';')) {
			var p = kv.Trim();
			if (p.StartsWith(SessionCookie + "=")) session = p.Substring(SessionCookie.Length + 1);
		}
		var reply = new Reply();
		JsonObject answer;
		lock (State) {
			var call = new Call { Server = this, Host = host, Session = session };
			call.Account = session != null && State.Sessions.TryGetValue(session, out var acc) ? acc : null;
			try {
				call.Params = ParseForm(query, call.Account);
				answer = handler(call);
				answer["res_code"] = 0;
			} catch (Fail f) {
				answer = new JsonObject { ["res_code"] = f.Code, ["msg"] = f.Message };
			}
			reply.SetCookie = call.NewSession != null ? SessionCookie + "=" + call.NewSession + "; Path=/" : null;
		}
		reply.Body = Encoding.UTF8.GetBytes(answer.ToJsonString());
		return reply;
	}

	static Dictionary<string, List<string>> ParseQuery(string query)
	{
		var d = new Dictionary<string, List<string>>();
		foreach (var pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries)) {
			int i = pair.IndexOf('=');
			string k = Unescape(i < 0 ? pair : pair.Substring(0, i));
			string v = i < 0 ? "" : Unescape(pair.Substring(i + 1));
			if (!d.TryGetValue(k, out var l)) d[k] = l = new List<string>();
			l.Add(v);
		}
		return d;
	}

	static string Unescape(string s) => Uri.UnescapeDataString(s.Replace('+', ' '));

	// The form, plain or as the one "param" value that ServerParamsUtil.Encrypt makes: 8 hex digits of
	// key (the first 4 bytes of the form's MD5), the form XORed with the MD5 of those 4 bytes, and an
	// MD5 check over the form and a cut of the key account (the account id, or the pre-login key).
	static Dictionary<string, List<string>> ParseForm(string query, JsonObject account)
	{
		var d = ParseQuery(query);
		if (!d.TryGetValue("param", out var enc) || d.Count != 1) return d;
		string s = enc[0];
		try {
			if (s.Length < 40 || s.Length % 2 != 0) throw new FormatException();
			byte[] key = Convert.FromHexString(s.Substring(0, 8));
			byte[] xor = MD5.HashData(key);
			byte[] data = Convert.FromHexString(s.Substring(8, s.Length - 40));
			for (int i = 0; i < data.Length; i++) data[i] ^= xor[i % xor.Length];
			string form = Encoding.ASCII.GetString(data);
			string sum = s.Substring(s.Length - 32);
			bool keyOk = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(form))).StartsWith(s.Substring(0, 8));
			bool sumOk = Check(form, "PRELOGIN_KEY_PLACEHOLDER") == sum || (account != null && Check(form, (string)account["account_id"]) == sum);
			if (!keyOk || !sumOk) throw new FormatException();
			return ParseQuery(form);
		} catch (FormatException) {
			throw new Fail(-2, "bad param");
		}
	}

	static string Check(string form, string accountId)
	{
		string cut = (accountId + "ABCDEFGHIJKL").Substring(2, 7) + " ";
		return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(form + cut)));
	}
}

public class Fail : Exception
{
	public int Code;
	public Fail(int code, string msg) : base(msg) { Code = code; }
}
