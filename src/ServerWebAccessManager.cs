/*
 * Queues requests for one server type and feeds them one at a time to its ServerWebAccessControl,
 * then turns each finished transfer into a parsed response through ServerWebRequestFacade and
 * dispatches callbacks. Update walks from Idle through Request, Connecting and Processing, going
 * through Error on failure, and back to Idle. Each step polls rather than blocks, so a request
 * spans several frames. Fatal server codes raise flags that, in the Error phase, fire the
 * registered fatal delegate and discard every queued request.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;

/// <summary>
/// ServerWebAccessControl管理クラス
/// ServerWebAccessControlを制御する
/// ServerWebRequestを受け付けて、ServerWebRequestFacadeにレスポンスを整形させます。
/// </summary>
public class ServerWebAccessManager : MonoBehaviour
{
	/// <summary>
	/// 設定データ
	/// </summary>
	public class ConfigParam
	{
		public bool verbose;    // 表示を行うかどうか
		public ConfigParam()
		{
		}
	}

	/// <summary>
	/// The manager ignores the returned bool when it calls m_ErrMsgHandlerFatal.
	/// </summary>
	public delegate bool ErrorMessageHandler(ServerWebResponse response);
	
	private enum Phase {
		Idle = 0,
		Request,
        Connecting,
		Processing,
		Error,
		WaitRetry,
	};

	Phase	m_Phase;
		
	// リクエストデータのキュー
	private Queue<ServerWebRequest> m_WebRequestQueue;

	/// <summary>リクエストデータ</summary>
	private ServerWebRequest m_CurrentWebRequest;

	/// <summary>ファサードオブジェクトからの処理ハンドル</summary>
	private int m_FacadeHandle;

	/// <summary>自クラスのインスタンス</summary>
	static Dictionary<SERVER_TYPE, ServerWebAccessManager> instanceDic = new Dictionary<SERVER_TYPE, ServerWebAccessManager>();

	// レスポンスデータのデリゲート
	private ServerResponseDelegate m_RespDlgt;
	
	// エラー時のデリゲート
	private ServerResponseDelegate m_RespErrDlgt;
	
	// エラー時のメッセージ処理
	private ErrorMessageHandler m_ErrMsgHandlerFatal;

	// 受け取ったレスポンスデータ保持用
	private ServerWebResponse m_LastWebResponse = null;
	
	/// <summary>
	/// Set for every failed response; it and the other flags are cleared in the Error phase.
	/// </summary>
	private bool				m_ErrorFlg;
	private System.Exception	m_Exception;
	
	// 以下のエラーならゲーム進行が困難
	// -7 : データ更新
	// -4 : サーバメンテナンス
	// -2以下 : サーバーから返ってきたその他のエラー
	private bool				m_FatalErrorFlg;
	/// <summary>
	/// Set for timeouts and for the three listed socket errors; it leads to the same Error phase as
	/// other failures.
	/// </summary>
	private bool                m_RetryFlg;
	private bool				m_DataUpdateFlg;
	private bool				m_MaintenanceFlg;		// サーバメンテナンス

	// 致命的なエラー発生時のデリゲート
	private Action				m_FatalErrorDelegate;

	public SERVER_TYPE		ServerType		{ get; set; }
	public ConfigParam		Config			{ get; set; }
    public int      	    RequestQueueNum { get { return m_WebRequestQueue.Count; } }
    public bool              IsConnecting
    {
        // True while a request is in flight or still queued, so callers can wait until both are
        // finished.
        get { return m_Phase != Phase.Idle || m_WebRequestQueue.Count > 0; }
    }
    public System.Exception Exception		{ get { return m_Exception; } }
	public bool				FatalError		{ get { return m_FatalErrorFlg; } }

	// 全ての通信のレスポンスに対して呼ばれるデリゲート
	public Action<ServerWebResponse>		ResponseDelegate { get; set; }

	// サーバ通信
	private ServerWebAccessControl		mController;	// サーバ制御（Update作用するよう組み込まれている）

	void Awake()
	{
		// The queue is created in Awake, so Request must not be called before this component has
		// awoken.
		m_WebRequestQueue = new Queue<ServerWebRequest>();
	}
	
	void Start()
	{
		m_Phase = Phase.Idle;
	}

	void OnDestroy()
	{
		m_WebRequestQueue.Clear ();
		// The registry entry is only removed if it points to this instance, so a duplicate
		// rejected by Init does not unregister the original.
		if (instanceDic.ContainsKey(ServerType) && instanceDic [ServerType] == this) {
			instanceDic.Remove(ServerType);
		}
	}

	/// <summary>
	/// Update 通信のメイン処理
	/// </summary>
	void Update()
	{
		switch (m_Phase) {
		case Phase.Idle:
			// リクエストがあったら実行
			if (m_WebRequestQueue.Count > 0 && m_CurrentWebRequest == null) {
				m_Phase = Phase.Request;
				m_CurrentWebRequest = m_WebRequestQueue.Dequeue();
				// 送信時刻を付加する
				m_CurrentWebRequest.oWWWForm.AddField("_tm_" , DateTime.Now.Ticks.ToString());
				performRequest();
			}
			break;

		case Phase.Request:
			// Stays in Request until the control accepts the request; Receive returns false while
			// the control still holds another one.
			performRequest();
			break;

		case Phase.Connecting:
			checkConnecting();
			break;

		case Phase.Processing:
			// Polls the facade each frame; the handle's entry stays null until the asynchronous
			// parse finishes.
			m_LastWebResponse = ServerWebRequestFacade.GetResponse(m_FacadeHandle);
			if ( m_LastWebResponse != null ) 
			{
				// Clearing the entry right after reading it keeps later polls of this handle from
				// returning the same response again.
				ServerWebRequestFacade.EndResponse(m_FacadeHandle);
				
				ServerWebResponse oWebResponse = m_LastWebResponse;

				if (oWebResponse.IsSuccess() == false) 
				{
					// サーバー側から返ってきたエラー
					m_Exception = oWebResponse.exception;
					// The codes are checked from most specific to most general, and the
					// RES_CODE_FATAL_ERROR comparison is <=, so every lower code is fatal too.
					// Only when no code matches do the exception type checks pick out retryable
					// network failures.
					if (oWebResponse.res_code == GameDef.RES_CODE_DATA_VERSION_UPDATE) {
						// データ更新
						m_DataUpdateFlg = true;
						m_FatalErrorFlg = true;
					} else if (oWebResponse.res_code == GameDef.RES_CODE_MAINTENANCE) {
						// メンテナンス
						m_MaintenanceFlg = true;
						m_FatalErrorFlg = true;
					} else if (oWebResponse.res_code <= GameDef.RES_CODE_FATAL_ERROR) {
						// サーバーから返ってきた何かしらエラー
						m_FatalErrorFlg = true;
					}
					else if (m_Exception is System.TimeoutException)
					{
						// タイムアウト
						m_RetryFlg = true;
					}
					else if (m_Exception is System.Net.Sockets.SocketException)
					{
						// socket接続エラー
						var socketException = m_Exception as System.Net.Sockets.SocketException;

						// Only an unreachable network, a timed-out connection and an unknown host
						// are retryable; other socket errors count as plain errors.
						switch (socketException.ErrorCode)
						{
							case SocketExceptionErrorCode.WSAENETUNREACH: // Network cannot connect.
							case SocketExceptionErrorCode.WSAETIMEDOUT: // Connection timeout.
							case SocketExceptionErrorCode.WSAHOST_NOT_FOUND: // No such host is known.
								m_RetryFlg = true;
								break;
						}
					}
					
					m_ErrorFlg = true;
				}
				
				// The request's callbacks are copied into fields so the Error phase can call
				// m_RespErrDlgt on a later frame.
				m_RespDlgt       = m_CurrentWebRequest.m_respDlgt;
				m_RespErrDlgt    = m_CurrentWebRequest.m_respErrDlgt;
				m_ErrMsgHandlerFatal = m_CurrentWebRequest.m_errmsgHandlerFatal;

				// ResponseDelegate sees every response, successful or not, before any per-request
				// callback.
				if (this.ResponseDelegate != null) {
					ResponseDelegate(oWebResponse);
				}

				// サーバーからのエラー返信なら
				if (m_FatalErrorFlg) {
					// エラーデリゲートより優先して処理するHandler
					if (m_ErrMsgHandlerFatal != null)
					{
						m_ErrMsgHandlerFatal(oWebResponse);
					}
					m_Phase = Phase.Error;
				}
				else if (m_RetryFlg) {
					// リトライ
					m_Phase = Phase.Error;
				}
				else if (m_ErrorFlg) {
					// エラー
					m_Phase = Phase.Error;
				} else {
					// 正常レスポンスコールバック（例外は無視する）
					try
					{
						// An exception from the success callback is swallowed, so the manager
						// still returns to Idle and keeps serving the queue.
						if (m_RespDlgt != null) 
						{
							m_RespDlgt(ServerType, m_LastWebResponse);
						}
					}
					catch (Exception) { /* 例外は捨てるしかない */ }

					// 静止する。
					m_Phase = Phase.Idle;
					m_CurrentWebRequest = null;
					break;
				}
			}
			break;

		case Phase.Error:
			// エラーレスポンスコールバック
			try
			{
				// The error callback receives the same response object, which carries the
				// exception.
				if (m_RespErrDlgt != null) 
				{
					m_RespErrDlgt(ServerType, m_LastWebResponse);
				}
			} 
			catch (Exception) { /* 例外は捨てるしかない */ }
			
			m_ErrorFlg = false;
			
			m_RetryFlg = false;
			// Fatal, data-update and maintenance failures drop every queued request, so callers
			// must send their requests again after the fatal delegate has handled the failure.
			if (m_FatalErrorFlg || m_DataUpdateFlg || m_MaintenanceFlg ) 
			{
				// 致命的なエラーであるならフラグをクリアする
				m_FatalErrorFlg  = false;
				m_DataUpdateFlg  = false;
				m_MaintenanceFlg = false;
				
				// 致命的なエラー発生時のデリゲートを呼ぶ
				if (m_FatalErrorDelegate != null) 
				{
					m_FatalErrorDelegate();
				}
				
				// 送信待ちのリクエストを全部削除する
				m_WebRequestQueue.Clear();
			}
			
			// 静止する。
			m_CurrentWebRequest = null;
			m_Phase = Phase.Idle;
			break;

		case Phase.WaitRetry:
			// リトライ待機（すぐリトライをしないように）
			m_RetryFlg = false;
			m_ErrorFlg = false;
			break;
		}
	}

	/// <summary>
	/// 現在のリクエストを送信する
	/// </summary>
	private void performRequest()
	{
		if (mController.Receive(m_CurrentWebRequest) == true) 
		{
			// リクエストをしているなら待つ
			m_Phase = Phase.Connecting;
			// checkConnecting runs at once, but the transfer cannot have finished yet, because the
			// control only starts it over its own later Update frames.
			checkConnecting();
		}
	}

	/// <summary>
	/// 通信完了を確認する
	/// </summary>
	private void checkConnecting()
	{
		// Error also counts as finished, so failed transfers still go through the facade and come
		// back as a response that carries the exception.
		if ( m_CurrentWebRequest.phase == ServerWebRequest.Phase.Complete ||
			 m_CurrentWebRequest.phase == ServerWebRequest.Phase.Error )
		{  
			// 通信完了であるならレスポンス待つ。
			m_FacadeHandle = ServerWebRequestFacade.StartResponse(m_CurrentWebRequest);
			m_LastWebResponse = null;
            m_Phase = Phase.Processing;
		}
	}
	
    /// <summary>
    /// インスタンスを取得する
    /// </summary>
    public static ServerWebAccessManager Instance(SERVER_TYPE serverType)
    {
		if (!instanceDic.ContainsKey(serverType)) {
			return null;
		}
        return instanceDic[serverType];
    }

	/// <summary>
	/// 生成
	/// </summary>
	public ServerWebAccessManager Init(SERVER_TYPE serverType, ServerWebAccessControl controller, ConfigParam config)
	{
		ServerType = serverType;
		Config = config;
		mController = controller;
		// As in the control, a duplicate for the same type destroys its GameObject and returns
		// null; ServerType, Config and mController are set before the check.
		if (instanceDic.ContainsKey(serverType)) {
			Destroy(gameObject);
			return null;
		}
		instanceDic [serverType] = this;
		DontDestroyOnLoad(gameObject);			// オブジェクトは削除しない（シーンを切り替えても特定条件に引っ掛かると削除されてしまう）
		return this;
	}
      
	/// <summary>リクエストする</summary>
	/// <param name="oServerWebRequest">リクエストのデータ</param>
	public void Request(ServerWebRequest oServerWebRequest)
	{
		m_WebRequestQueue.Enqueue(oServerWebRequest);
	}
	
	/// <summary>リクエスト中のリクエストを中止する</summary>
	/// <param name="oServerWebRequest">中止するリクエストデータ</param>
	public void Abort(ServerWebRequest oServerWebRequest)
	{
		// Aborting the current request stops the control's transfer and frees the manager. A
		// queued request is removed by rebuilding the queue without every entry that is the same
		// object. Any other request is ignored.
		if (this.m_CurrentWebRequest == oServerWebRequest) {
			mController.Abort(m_CurrentWebRequest);
			m_CurrentWebRequest = null;
			m_Phase = Phase.Idle;
		} else if (m_WebRequestQueue.Contains(oServerWebRequest)) {
			Queue<ServerWebRequest> oNewQueue = new Queue<ServerWebRequest>();
			foreach (ServerWebRequest oWebRequest in m_WebRequestQueue) {
				if (oWebRequest != oServerWebRequest) {
					oNewQueue.Enqueue(oWebRequest);
				}
			}
			m_WebRequestQueue = oNewQueue;
		}
	}
   
   
    /// <summary>
    /// 致命的なエラー発生時のデリゲートを登録する（登録を削除する）
    /// </summary>
    public void SetFatalErrorDelegate(Action delg)
    {
        // Delegates combine, so a handler registered twice runs twice until it is removed twice.
        m_FatalErrorDelegate += delg;
    }

    public void RemoveFatalErrorDelegate(Action delg)
    {
        m_FatalErrorDelegate -= delg;
    }

    /// <summary>
    /// Calls to this method are compiled away unless DEBUG_LOG_OUT is defined.
    /// </summary>
    [System.Diagnostics.Conditional("DEBUG_LOG_OUT")]
    public void DebugPrintState()
    {
    }
}
