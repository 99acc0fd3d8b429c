/*
 * Holds process-wide network settings in public static fields that any code may read or overwrite.
 * The API, asset and web page URLs and the server data version start empty, the client data
 * version starts at 1.0.0, and requests use a 15000 ms timeout. It also holds the basic-auth
 * credentials, a staging flag, an Expect100Continue switch and the local end time of maintenance
 * in seconds.
 */
using UnityEngine;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;

/// <summary>
/// ネットワーク用のコンテクスト
/// </summary>
public class NetworkContext {
    // ホストのルートURL
    public static string rootURL = string.Empty;
    // 共通APIのURL
    public static string commonURL = string.Empty;
    // 通常APIのURL
    public static string baseURL = string.Empty;
    // オークションAPIのURL
    public static string auctionURL = string.Empty;
    // チャットAPIのURL
    public static string chatURL = string.Empty;
    // アセットのURL
    public static string assetURL = string.Empty;
    // サーバーデータバージョン
    public static string svDataVer = string.Empty;
    // クライアントデータバージョン
    public static string clDataVer = "1.0.0";
    // お知らせ_ひろうロ用URL
    public static string noticeWebURL = string.Empty;
    // ヘルプURL
    public static string helpWebURL = string.Empty;
    // GCPedia_メイン_URL
    public static string gcPediaMsURL = string.Empty;
    // GCPedia_プレイヤー_URL
    public static string gcPediaPlURL = string.Empty;
    // GCPedia_スペシャル_URL
    public static string gcPediaSpURL = string.Empty;
    // アンケートURL
    public static string enqueteURL = string.Empty;
    // BASIC認証USERNAME
    public static string authUser = string.Empty;
    // BASIC認証PASSWORD
    public static string authPassword = string.Empty;
	// HTTPRequestのタイムアウト(15秒)
	public static int timeoutMsec = 15000;

    /// <summary>
    /// BASIC認証の認証情報を設定。
    /// </summary>
    /// <param name="stUser">認証ユーザー名</param>
    /// <param name="stPassword">認証パスワード</param>
    public static void setAuthInfo(string stUser,string stPassword) {
        // Both credentials are replaced together and stored as given, with no check for null or
        // empty values.
        authUser = stUser;
        authPassword = stPassword;
    }
	
    // 公開ビルド.
	public static bool isStaging = false;
	
	// リクエストのExpect100Continue を有効にするか false:None  true:AddDefault
	public static bool expect100ContinueFlg = false;
	
	// メンテ終了の現地時刻を秒で保持
	public static long rebootTime = 0;
}
