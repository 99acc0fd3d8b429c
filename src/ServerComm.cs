/*
 * Wraps one scene-level component that sends server requests and reports the outcome through a
 * polled state. Static calls forward to the instance registered in Awake, and Request points
 * NetworkContext at the configured host and passes success and failure delegates to
 * ServerWebRequestFacade. Both delegates end in callbackCommon, which maps the response to a STATE
 * and an error message, then invokes and clears the stored callback. Callers read the result once
 * through PopStatus.
 */
using UnityEngine;

public class ServerComm : MonoBehaviour {

	//---------------- static変数 / static関数

	/**
	 * 唯一のServerComm定義
	 */
	private static ServerComm m_instance = null;

	/**
	 * 設定
	 */
	public static void SetRootURL( string serverRootURL )
	{
		NetworkContext.rootURL = serverRootURL;
	}

	public static void SetURL(string serverURL)
	{
		// The static setters and getters forward to m_instance, so they need a ServerComm that has
		// run Awake and not been destroyed; only SetRootURL writes NetworkContext directly.
		m_instance.setURL( serverURL );
	}
	
	public static void SetUUID(string UUID)
	{
		m_instance.setUUID( UUID );
	}

	public static void SetAccountID(string AccountID)
	{
		m_instance.setAccountID( AccountID );
	}
	
	/**
	 * デバイスUUID取得
	 */
	public static string GetUUID()
	{
		return m_instance.getUUID();
	}

	/**
	 * アカウントID取得
	 */
	public static string GetAccountID()
	{
		return m_instance.getAccountID();
	}

	
	/**
	 * リクエスト
	 */
	public static void Request( ServerWebRequestFunctions funcs, ServerCommRequestCallback requestCallback=null )
	{
		m_instance.request( funcs, requestCallback );
	}

	/**
	 * ステータス取得
	 */
	public static STATE PopStatus()
	{
		return m_instance.popStatus();
	}


	/**
	 * エラーメッセージ取得
	 */
	public static string GetErrorMsg()
	{
		return m_instance.getErrorMsg();
	}



	//------------------ メンバ変数

	public string m_serverFqdn = string.Empty;			//URL
	public string m_UUID       = string.Empty;			//デバイスUUID
	public string m_accountID  = string.Empty;			//アカウントID

	private string m_errorMsg = string.Empty;				//エラーメッセージ

	/**
	 * Enum定義
	 */
	public enum STATE
	{
		IDLE,		//待機中
		WAIT,		//リクエスト中

		SUCCESS,	//成功
		FAILURE,	//サーバー側エラー
		TIMEOUT,	//タイムアウトエラー

		RETRY,		//リトライ要求

		ERROR,		// 異常

		FATAL_ERROR,					// 致命的異常

		MAINTENANCE,					// メンテナンス
		VERSION_UPDATE,					// バージョンアップ
	};

	private STATE m_state;
	public ServerWebRequestFunctions m_requestFuncs;
	private ServerCommRequestCallback	m_requestCallback;

	/**
	 * Awake
	 */
	void Awake()
	{
		m_instance = this;
	}

	/**
	 * 開始
	 */
	void Start()
	{
	}

	/**
	 * 終了
	 */
	void OnDestroy()
	{
		if( m_instance == this )
			m_instance = null;
	}


	/**
	 * 更新
	 */
	void Update()
	{
	}

	/**
	 * URL設定
	 */
	private void setURL( string serverURL )
	{
		m_serverFqdn = serverURL;
	}

	/**
	 * デバイスUUID設定
	 */
	private void setUUID(string UUID)
	{
		m_UUID = UUID;
	}

	private void setAccountID(string AccountID)
	{
		m_accountID = AccountID;
		// The account ID is also assigned to ServerParamsUtil.EncryptKey, so setting a new account
		// changes that key too.
		ServerParamsUtil.EncryptKey = AccountID;
	}

	/**
	 * デバイスUUID取得
	 */
	private string getUUID()
	{
		return m_UUID;
	}

	/**
	 * アカウントID取得
	 */
	private string getAccountID()
	{
		return m_accountID;
	}

	/**
	 * リクエスト
	 */
	private void request( ServerWebRequestFunctions funcs, ServerCommRequestCallback requestCallback )
	{
		// A request made while another is in WAIT is dropped: its funcs and callback are neither
		// stored nor ever called.
		if (m_state != STATE.WAIT)
		{
			NetworkContext.commonURL = "http://" + m_serverFqdn + "/socialsv/";
			NetworkContext.baseURL = "http://" + m_serverFqdn + "/socialsv/";

			m_requestFuncs = funcs;
			m_requestCallback = requestCallback;

			ServerWebRequestFacade.Request( new ServerResponseDelegate(callbackSuccess), 	
			                               new ServerResponseDelegate(callbackFailure),
			                               funcs, null, null );

			m_state = STATE.WAIT;
		}else{
			//前のリクエスト結果がまだ伝達されていない
		}
	}

	/**
	 * ステータス取得
	 */
	private STATE popStatus()
	{
		// IDLE and WAIT are reported without being consumed; a result state is returned once and
		// then reset, e.g. SUCCESS, then IDLE on the next call.
		if (m_state == STATE.IDLE || m_state == STATE.WAIT) {
			return m_state;
		}

		STATE state = m_state;
		m_state = STATE.IDLE;

		return state;
	}

	/**
	 * エラーメッセージ取得
	 */
	private string getErrorMsg()
	{
		return m_errorMsg;
	}

	/**
	 * 共通のコールバック
	 */
	private void callbackCommon( ServerWebResponse res )
	{
		// State is reset first, and each branch below sets a result state before calling the
		// callback, so a PopStatus inside the callback already consumes it.
		m_state = STATE.IDLE;


		//アクセス最小間隔を設定
		if (res.client_wait > 0) {
			ServerWebAccessControl.Instance(SERVER_TYPE.SIM).SetAccessWaitTime(res.client_wait);
		}

		// バージョンアップ
		if (res.IsVersionUpdate())
		{
			m_errorMsg = res.exception.Message;
			m_state = STATE.VERSION_UPDATE;
			if (m_requestCallback != null)
			{
				m_requestCallback(res);
			}
			m_requestFuncs = null;
			m_requestCallback = null;
		}
		// 致命的異常、メンテナンス
		else if (res.IsFatalError() || res.IsMaintenance())
		{
			m_errorMsg = res.exception.Message;
			if (res.IsMaintenance() == false)
			{
				m_state = STATE.FATAL_ERROR;
			}
			else
			{
				m_state = STATE.MAINTENANCE;
			}
			if (m_requestCallback != null)
			{
				m_requestCallback(res);
			}
			m_requestFuncs = null;
			m_requestCallback = null;
		}
		else if (res.IsTimeout() || res.IsRetry()) {
			m_errorMsg = res.exception.Message;
			if (res.res_code == 503) {
				// A 503 replaces the server message with a fixed connection-failure text.
				m_errorMsg = "サーバーに接続できませんでした。\n時間を置いてもう一度お試しください。";
			}
			if(res.IsTimeout()){
				m_state = STATE.TIMEOUT;
			}else{
				m_state = STATE.RETRY;
			}
			if (m_requestCallback != null){
				m_requestCallback(res);
			}
			m_requestFuncs = null;
			m_requestCallback = null;
		}else if (res.IsError()) {
			m_errorMsg = res.exception.Message;
			m_state = STATE.ERROR;
			if (m_requestCallback != null)
			{
				m_requestCallback(res);
			}
			m_requestFuncs = null;
			m_requestCallback = null;
		}else {
			// Reached only when no earlier check matched; this branch keeps m_requestFuncs, clears
			// only the callback, and on success leaves m_errorMsg holding its previous text.
			if (res.IsSuccess()) {
				m_state = STATE.SUCCESS;
			}else {
				m_errorMsg = res.exception.Message;
				m_state = STATE.ERROR;
			}

			if (m_requestCallback != null){
				m_requestCallback(res);
			}
			m_requestCallback = null;
		}
	}
	

	/**
	 * コールバック--成功
	 */
	private void callbackSuccess( SERVER_TYPE serverType, ServerWebResponse res )
	{
		// Both delegates share callbackCommon, so the outcome comes from res itself, and
		// serverType is not used.
		callbackCommon(res);
	}
	
	/**
	 * コールバック--失敗
	 */
	private void callbackFailure( SERVER_TYPE serverType, ServerWebResponse res )
	{
		callbackCommon(res);
	}
}
