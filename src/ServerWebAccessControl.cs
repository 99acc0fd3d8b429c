/*
 * Runs one HTTP GET at a time for one server type, driven frame by frame from Update. A caller
 * hands a ServerWebRequest to Receive. Update then moves through Listen, RequestWait (an optional
 * delay) and Request, where it starts the WebGet coroutine, and waits while WebGet sets eHTTPPhase
 * and stException. When the transfer ends, Update copies the body text and response headers, or
 * the exception, onto the request object, which is how the caller learns the outcome, and returns
 * to Listen. Init registers instances per SERVER_TYPE, and each instance keeps the cookies it
 * receives and sends them again with later requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text;
using UnityEngine;

/// <summary>
/// ウェブアクセスを行うクラス
/// Controlとつくクラスはシングルトンで１つしか存在できない
/// </summary>
public class ServerWebAccessControl : MonoBehaviour
{
	/// <summary>
	/// HTTP設定値
	/// </summary>
	public class ConfigParam
	{
		/// <summary>
		/// When true, WebGet sends the form data as a single param= value produced by
		/// ServerParamsUtil.Encrypt instead of the raw form string.
		/// </summary>
		public bool			encryptParam;			// パラメータを暗号化するかどうか
		public string		stUserAgent;			// HTTPリクエスト送信時のUserAgent（null：規定値）
		public ConfigParam() {
			encryptParam = false;
			this.stUserAgent = null;
		}
	}

	/// <summary>
	/// Update's own state; each case breaks after at most one transition, so a request takes
	/// several frames even when the transfer itself is quick.
	/// </summary>
	public enum Phase : int
	{
		Listen = 0,
		RequestWait,
		Request,
		Requested,
		Wait,
		Done,
		Error,
		MAX
	};

	/// <summary>HTTPのフェイズ</summary>
	public enum HTTPPhase : int
	{
		/// <summary>
		/// Written by WebGet and abort, read by Update; Done is only set transiently inside WebGet
		/// before Complete or Error, with no yield in between, so Update never observes it.
		/// </summary>
		Listen = 0,			// 待ち受け
		Busy,				// HTTP通信を開始
		Done,				// HTTP通信が終了した
		Complete,			// HTTP通信が正常終了した
		Error,				// HTTP通信がエラーを起こした
		MAX
	};


	// 内部データ
	private Phase				ePhase;						// フェイズ
	private HTTPPhase			eHTTPPhase;					// HTTPフェイズ
	private ServerWebRequest	oWebRequest;				// サーバーリクエスト
	private HTTP.Request		oRequest;					// HTTPリクエスト
	/// <summary>
	/// Set inside WebGet once a response arrives; any value other than OK is turned into a
	/// StatusCodeException there.
	/// </summary>
	private System.Net.HttpStatusCode oHttpStatusCode = HttpStatusCode.OK;		// HTTPステータスコード
	/// <summary>
	/// Replaced with a fresh dictionary on each response and copied into the request by Update's
	/// Done case.
	/// </summary>
	private Dictionary<string,string> oWebHeaderCollection;	// HTTPヘッダデータ
	/// <summary>
	/// Null until the first response that leaves cookies in the shared HTTP.Request.cookies
	/// container; after that it grows with each response and is added back to that container before
	/// every send.
	/// </summary>
	private CookieCollection	oCookieCollection;			// クッキーデータ
	private System.Exception	stException;					// 発生した例外
	private string				stReturn;					// リターンとして受け取った文字列データ
	
	// シングルトン
	static Dictionary<SERVER_TYPE, ServerWebAccessControl> instanceDic=new Dictionary<SERVER_TYPE,ServerWebAccessControl>();

	/// <summary>
	/// サーバー設定データ
	/// </summary>
	public ConfigParam		Config { get; set; }

	/// <summary>
	/// リクエストを送信するまでの待ち時間を指定します。
	/// バックグラウンド前提処理を行なう場合にリクエストを遅らせる用途です。
	/// </summary>
	/// <param name="time">リクエスト開始を遅らせる時間（フレーム数）</param>
	public void SetAccessWaitTime(int time)
	{
		// Frames are converted to seconds assuming 30 per second: time 60 gives 2.0 seconds. A
		// negative time keeps the previous wait but still restarts the counter.
		if (time >= 0) {
			m_accessWaitTime = (float)time / 30.0f;
		}
		m_accessWaitCount = 0;
	}
	/// <summary>
	/// サーバー識別子
	/// </summary>
	public SERVER_TYPE	ServerType		{ get; set; }

	/// <summary>
	/// 現在のリクエストを取得
	/// </summary>
	public ServerWebRequest CurrentRequest {
		get { return oWebRequest;  }
	}

	/// <summary>
	/// Zero unless SetAccessWaitTime was called, and it is not cleared after a request, so a wait
	/// once set applies to every later request too.
	/// </summary>
	protected float m_accessWaitTime;			//!< サーバー接続待ち時間(sec)
	protected float m_accessWaitCount;			//!< サーバー接続待ち時間カウンタ(sec)

	/// <summary>
	/// Set when WebGet's own deadline passes, and cleared in RequestWait before each new request.
	/// </summary>
	private bool m_TimeoutFlg = false;

	/// <summary>
	/// タイムアウトフラグ
	/// true : タイムアウトしたリクエスト有り
	/// </summary>
	private bool TimeoutFlg
	{
		get {
			return m_TimeoutFlg;
		}
		set {
			m_TimeoutFlg = value;
		}
	}

	/// <summary>
	/// Kept so abort can stop the coroutine by the same string name it was started with;
	/// StopCoroutine by name only matches coroutines started by name.
	/// </summary>
	private string m_RequestCoroutineName;

	/// <summary>
	/// インスタンスを取得する
	/// </summary>
	public static ServerWebAccessControl Instance(SERVER_TYPE serverType)
	{
		if (!instanceDic.ContainsKey(serverType)) {
			return null;
		}
		return instanceDic [serverType];
	}
	
	void Awake()
	{
	} 

	/// <summary>
	/// Both phases begin at Listen, so nothing happens in Update until Receive stores a request.
	/// </summary>
	void Start()
	{
		// 状態初期化
		ePhase = Phase.Listen;
		eHTTPPhase = HTTPPhase.Listen;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		// フェイズ
		switch (ePhase) {
		// Listen only notices a request stored by receive; the wait counter is reset here so each
		// request gets the full delay.
		case Phase.Listen:

			// リクエスト有り？
			if (oWebRequest == null) {
				break;
			}
			
			// 通信待ち
			ePhase = Phase.RequestWait;

			// 時間指定初期化
			m_accessWaitCount = 0;

			break;

		case Phase.RequestWait:

			// deltaTime accumulates in seconds; with the default wait of 0 the request starts on
			// the first RequestWait frame.
			m_accessWaitCount += UnityEngine.Time.deltaTime;
			if (m_accessWaitCount >= m_accessWaitTime)
			{
				// 初期化
				stException = null;
				// stException is cleared here because Wait treats any non-null exception as
				// failure, so a leftover one from the previous request would otherwise fail this
				// one.
				TimeoutFlg = false;

				// リクエスト実行
				ePhase = Phase.Request;

			} else {
				break;
			}
			break;
			
		case Phase.Request:

			// The string form of StartCoroutine passes oWebRequest as WebGet's single argument.
			m_RequestCoroutineName = "WebGet"; 			//WebGetを強制終了時に処理を終了する。
			// WebGetを実行
			StartCoroutine( m_RequestCoroutineName, oWebRequest );
			ePhase = Phase.Requested;
			break;

		// Busy also counts as leaving Listen, so Requested only waits for WebGet to start; the
		// Wait case then waits for Complete or an exception.
		case Phase.Requested:

			// HTTPが終了したら進む
			if (eHTTPPhase != HTTPPhase.Listen) {
				ePhase = Phase.Wait;
			}
			break;
			
		// Stays here while WebGet is still Busy; every error path in WebGet sets stException, so a
		// failure is detected through it rather than through HTTPPhase.Error.
		case Phase.Wait:
			
			// エラー発生？
			if (stException != null) {
				ePhase = Phase.Error;
			}
			// リクエストが終了した？
			else if (eHTTPPhase == HTTPPhase.Complete) {
				ePhase = Phase.Done;
			} else {
				break;
			}
			break;

		// isDone makes the request report Complete; assigning a null Exception afterwards does not
		// change that phase, because the setter only switches to Error for non-null values.
		case Phase.Done:

			// リクエスト終了を通知
			oWebRequest.isDone = true;
			oWebRequest.Exception = null;

			// 返信データを格納する
			oWebRequest.stReturn = stReturn;

			oWebRequest.dcResponseHeader = new Dictionary<string, string>(); // レスポンスヘッダをプールしない。 クリアせずに新たに生成する。

			// Headers are copied key by key, so the request holds its own dictionary, independent
			// of this control's field.
			if( oWebHeaderCollection != null )
			{
				foreach( string key in oWebHeaderCollection.Keys )
				{
					oWebRequest.dcResponseHeader[ key ] = oWebHeaderCollection[ key ];
				}
			}

			// リクエストを終了する
			oWebRequest = null;

			// 待ち受け
			ePhase = Phase.Listen;
			// Clearing oWebRequest and both phases lets receive accept the next request.
			eHTTPPhase = HTTPPhase.Listen;
			break;
			
		case Phase.Error:

			// Setting Exception also moves the request to its Error phase, which is what the
			// manager polls for; a generic exception is used if none was captured.
			if (oWebRequest != null) {
				if (stException != null) {
					oWebRequest.Exception = stException;
				} else {
					oWebRequest.Exception = new Exception("error");
				}
				
				// リクエストを終了する
				oWebRequest = null;
			}
			
			// 待ち受け
			ePhase = Phase.Listen;
			eHTTPPhase = HTTPPhase.Listen;
			break;
		}
	}
	
	void OnDestroy()
	{
		// Only the entry that points to this instance is removed, so Init for the same type can
		// later register a new instance.
		if (instanceDic.ContainsKey(ServerType) && instanceDic[ServerType] == this) {
			instanceDic.Remove(ServerType);
		}
	}
	/// <summary>
	/// 生成
	/// </summary>
	public ServerWebAccessControl Init(SERVER_TYPE serverType, ConfigParam config)
	{
		// ServerType and Config are assigned before the duplicate check, so a rejected instance's
		// OnDestroy looks up the right key and, finding another instance there, leaves it
		// registered.
		ServerType = serverType;
		Config = config;
		if (instanceDic.ContainsKey(serverType)) {
			// Unity carries out Destroy at the end of the frame; returning null tells the caller
			// the instance was rejected.
			Destroy(gameObject);
			return null;
		}
		instanceDic [serverType] = this;
		DontDestroyOnLoad(gameObject);			// オブジェクトは削除しない（シーンを切り替えても特定条件に引っ掛かると削除されてしまう）
		return this;
	}

	/// <summary>
	/// WWWリクエストを送る
	/// </summary>
	public bool Receive(ServerWebRequest oWebRequest)
	{
		return receive(oWebRequest);
	}

	/// <summary>
	/// リクエストを中断
	/// </summary>
	public void Abort(ServerWebRequest oWebRequest)
	{
		abort(oWebRequest);
	}

	/// <summary>
	/// クッキーを取得
	/// </summary>
	public CookieCollection GetCookieCollection() {
		return oCookieCollection;
	}
    
	//============================================================//
	// main function
	//============================================================//
	private bool receive(ServerWebRequest oWebRequest)
	{
		// Only one request is held at a time; a second one is refused with false, and the
		// manager's performRequest tries again on a later frame.
		if (this.oWebRequest != null) {
			return false;
		}
		this.oWebRequest = oWebRequest;
		return true;	
	}

	private void abort(ServerWebRequest oWebRequest)
	{
		// Only the request currently held is aborted. The transfer is cancelled, WebGet stopped
		// and both phases reset, so that request object never receives isDone or an Exception.
		if (this.oWebRequest == oWebRequest) {
			if (oRequest != null) {
				oRequest.Abort();
			}
			oRequest = null;
			StopCoroutine(m_RequestCoroutineName);
			eHTTPPhase = HTTPPhase.Listen;
			this.oWebRequest = null;
			ePhase = Phase.Listen;
		}
	}

	/// <summary>
	/// Builds and sends the request, polls it once per frame until it finishes or the deadline
	/// passes, then records status, headers, cookies and body text. It reports only through
	/// eHTTPPhase, stException, stReturn and oWebHeaderCollection, which Update reads.
	/// </summary>
	private IEnumerator WebGet(ServerWebRequest serverWebRequest)
    {
		// 最先の動作であるならまつ
		if (eHTTPPhase != HTTPPhase.Listen) {
			// Waits a single frame when a previous transfer's phase has not been reset yet; it
			// does not loop.
			yield return null;
		}
        // 開始時間の記録（取得開始から一定時間が過ぎれば失敗扱いにする）
        DateTime startTime = DateTime.Now;
		// This first deadline is replaced just before Send, so the timeout window counts from the
		// send, not from request setup.
		DateTime timeout = startTime.AddMilliseconds(NetworkContext.timeoutMsec);

		// エラー処理用
		try 
		{	
			// POST送信はGETで
			string stURL = serverWebRequest.stURL;
			// Form fields go out as a GET query string: form data a=1 turns the URL into
			// stURL?a=1, or into stURL?param= followed by the encrypted text when encryptParam is
			// set. Empty form data leaves the URL unchanged.
			byte[] abDataForPostData = serverWebRequest.oWWWForm.data;
			if (abDataForPostData.Length > 0)
			{
				if (Config.encryptParam)
				{
					string paramEncoded = "param=" + ServerParamsUtil.Encrypt(Encoding.ASCII.GetString(abDataForPostData), serverWebRequest.sessionExist);
					stURL = stURL + "?" + paramEncoded;
				} else {
					stURL = stURL + "?" + Encoding.ASCII.GetString(abDataForPostData);
				}
			}
			// 要求を作る
			Debug.Log("stURL:" + stURL);
			oRequest = new HTTP.Request("GET", stURL);

			// HTTPSの場合はKeep-Aliveを使わない
			if (stURL.StartsWith("https:", StringComparison.OrdinalIgnoreCase))
			{
				oRequest.enableKeepAlive = false;
			}
			// connectTimeout and the polling deadline both use NetworkContext.timeoutMsec.
			oRequest.connectTimeout = NetworkContext.timeoutMsec;

			// HTTP.Request.cookies is accessed through the type, so one container is shared by
			// every request; this instance's saved cookies are added to it before sending.
			if (oCookieCollection != null)
			{
				// 送信対象のクッキーを保存する
				HTTP.Request.cookies.Add(oCookieCollection);
			}

			// ヘッダを設定
			oRequest.headers.Set ("User-Agent", Config.stUserAgent);

			// BASIC認証の設定
			if (!string.IsNullOrEmpty(NetworkContext.authUser)) {
				// Basic authentication sends user:password encoded as ASCII and then Base64 in the
				// Authorization header; it is skipped when authUser is null or empty.
				Encoding oEncodingASCII = Encoding.ASCII;
				string base64str = Convert.ToBase64String(oEncodingASCII.GetBytes( NetworkContext.authUser + ":" + NetworkContext.authPassword));
				oRequest.headers.Set ("Authorization", "Basic "+ base64str);
			}

			DateTime newTime = DateTime.Now;
			timeout = newTime.AddMilliseconds(NetworkContext.timeoutMsec);
			
			// 通信リクエスト送信
			oRequest.Send ();
			
			// 状態を変える
			eHTTPPhase = HTTPPhase.Busy;
        } 
        catch (Exception ex) 
		{
			// Any failure while building or sending ends the coroutine in Error and releases the
			// request object.
			stException = ex;
			eHTTPPhase = HTTPPhase.Error;
        }

		if (eHTTPPhase == HTTPPhase.Error) {
			oRequest = null;
			yield break;
		}
		
		// 通信終了まで処理
		while (!oRequest.isDone) 
		{
			// 通信リクエストが開始後指定時間経過の時にまだレスポンスが来ていない場合、オフラインと思われるのでここでエラー処理を走らせる。
			try {
				// Past the deadline the transfer is aborted and a TimeoutException is thrown and
				// caught at once, so it lands in stException like any other failure; the manager
				// treats a TimeoutException as retryable.
				if( DateTime.Now > timeout ) {
					oRequest.Abort();

					// 再リクエスト対象のタイムアウト発生フラグをON
					TimeoutFlg = true;
						
					throw new System.TimeoutException("ネットワークに接続できませんでした。\n電波状況をご確認ください。");
				}
			} catch (Exception ex) {
				stException = ex;
				eHTTPPhase = HTTPPhase.Error;
			}

			// エラー処理
			if (eHTTPPhase == HTTPPhase.Error) {
				oRequest = null;
				yield break;
			}

			// Checks the transfer once per frame, at the end of the frame.
			yield return new WaitForEndOfFrame();
		}

		// エラー処理用
		try 
		{
			// エラー発生なら処理を抜ける
			if (oRequest.exception != null) {
				// An exception recorded by the HTTP library is rethrown so the catch below records
				// it the same way as a status error.
				throw oRequest.exception;
			}
			
			// HTTPレスポンスを取得する、その際にステータスコードを取得する
			HTTP.Response oResponse = oRequest.response;

			// ヘッダ情報を記録する
			oWebHeaderCollection = new Dictionary<string, string>();
			foreach(string headerKey in oResponse.headers.Keys) 
			{
				oWebHeaderCollection[headerKey] = oResponse.headers.Get(headerKey);
			}
			
			// クッキーがあれば保存する
			if (HTTP.Request.cookies.Count > 0) 
			{
				// Cookies for this request's URI come from the shared container: on the first
				// response they become this instance's collection, and on later ones they are
				// added to it.
				if (oCookieCollection == null) {
					oCookieCollection = HTTP.Request.cookies.GetCookies(oRequest.uri);
				} else {
					oCookieCollection.Add(HTTP.Request.cookies.GetCookies(oRequest.uri));
				}
			}

			// ステータスコードを取得
			oHttpStatusCode = (HttpStatusCode)oResponse.status;
			
			// 状態を変更
			eHTTPPhase = HTTPPhase.Done;
			// Only 200 OK yields a body; any other status, such as 404, throws StatusCodeException
			// with the response message, so Update sees an exception and never Complete.
			if (oHttpStatusCode == HttpStatusCode.OK) {
				// テキストを取得する
				System.Text.Encoding oEncoding= Encoding.UTF8;
				// The body is decoded as UTF-8.
				stReturn = oEncoding.GetString(oResponse.Bytes);
				eHTTPPhase = HTTPPhase.Complete;
			} else {
				throw new StatusCodeException(oResponse.message, oHttpStatusCode);
			}
		} catch (Exception ex) {
			stException = ex;
			eHTTPPhase = HTTPPhase.Error;
		}
		
		// 通信が終了した、通信を開放する
		oRequest = null;
		// oRequest is cleared so that abort does not try to cancel a finished transfer.
		yield return null;
	}
}
