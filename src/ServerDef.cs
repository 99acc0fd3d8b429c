using UnityEngine;

/// <summary>
/// サーバー接続への定義
/// </summary>
public class ServerDef
{
	/// <summary>
	/// 共通サーバー接続用URL(本番)
	/// </summary>
	public const string rootURL_Service = "http://common.example/socialsv/";

	/// <summary>
	/// XHシステムサーバー接続スキーマ(本番)
	/// </summary>
	public const string simSchema = "http://";

	/// <summary>
	/// XHシステムサーバー連携可能バージョンコード
	/// </summary>
	public const string simServerCheckCode = "1.0.0";

	/// <summary>
	/// XHシステムサーバー通信時用UserAgent
	/// </summary>
	public const string userAgent_SIM = "DORBETOR Web Client for XH 2015";

	/// <summary>
	/// チャットサーバー通信時用UserAgent
	/// </summary>
	public const string userAgent_CHAT = "DORBETOR Web Client for XH_CHAT 2015";

	/// <summary>
	/// XHシステムサーバー通信時用ダイジェストソルト値
	/// </summary>
	public const string simLoginDigestSalt = "YOUR_DIGEST_SALT";

	/// <summary>
	/// These are compile-time constants, so C# copies them into calling code; changing them needs a
	/// rebuild.
	/// </summary>
	public const string proxyHost = "";
	public const int proxyPort = 0;
}
