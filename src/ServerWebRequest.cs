/*
 * Carries one request through the stack: the caller's URL, form data and callbacks, plus the
 * outcome that ServerWebAccessControl writes back. Its phase starts at WaitResponse and moves to
 * Complete through isDone or to Error through a non-null Exception, and ServerWebAccessManager
 * polls that phase.
 */
using System.Collections.Generic;

/// <summary>
/// 要求一件の情報をまとめたデータ（外部Interface）
/// </summary>
public class ServerWebRequest
{
	/// <summary>
	/// サーバーリクエストの状態
	/// </summary>
	public enum Phase
	{
		WaitResponse = 0,	// レスポンス待ち
		Complete,			// 完了した
		Error,				// エラー発生
		MAX
	};

	// 返信データ
	public string stReturn;						

	// サーバの識別子
	public SERVER_TYPE ServerType;

	// 接続するURL
	public string stURL;						
    
	// POSTデータ
	public UnityEngine.WWWForm oWWWForm;		
    
	// レスポンスヘッダデータ
	public Dictionary<string,string> dcResponseHeader;	

	// 通信メッセージを出力するか[true:出力  false:出力しない]
	public bool				m_IsTime;			

	// 呼び出しクラス名（ログ出力用に保持する）
	public string			m_RequestType;		
	
	// レスポンスデータのデリゲート[成功処理]
	public ServerResponseDelegate m_respDlgt;
	
	// レスポンスデータのデリゲート[エラー処理]
	public ServerResponseDelegate m_respErrDlgt;

	// コールバックメッセージ用デリゲート
	public ServerWebAccessManager.ErrorMessageHandler m_errmsgHandler;

	// コールバックメッセージ用デリゲート、エラー処理を優先する方
	public ServerWebAccessManager.ErrorMessageHandler m_errmsgHandlerFatal;

	// モジュールリソース
	public ServerWebRequestFunctions m_FuncObj;						// リクエストデータ生成モジュール
	/// <summary>
	/// Passed to ServerParamsUtil.Encrypt when the control encrypts the parameters; it defaults to
	/// true.
	/// </summary>
	public bool						sessionExist;

	// 状態データ
	private Phase ePhase;

    private System.Exception exception;
		
	// リクエスト
	public ServerWebRequest(
		string							stURL,			// リクエストURL
		UnityEngine.WWWForm				oWWWForm,		// POST送信データ
		ServerResponseDelegate			dlgt,			// レスポンス返却先
		ServerResponseDelegate			errDlgt,		// エラー時の返却先
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		string							Type,			// 要求名（ログ表示用）
		ServerWebRequestFunctions			funcObj			// リソース
	)
	{
		// commonInitialize runs first and nulls every callback and m_FuncObj, so the assignments
		// below must come after it.
		commonInitialize( stURL, Type );

		// 可変個データ
		this.oWWWForm      = oWWWForm;
		m_respDlgt         = dlgt;
		m_respErrDlgt      = errDlgt;
		m_errmsgHandler    = errmsgHandler;
		m_errmsgHandlerFatal = errmsgHandlerFatal;
		// モジュールリソース
		m_FuncObj = funcObj;
	}
	
	/// <summary>
	/// 状態を取得
	/// </summary>
	public Phase phase {
		get { return ePhase; }
	}
	
	/// <summary>
	/// 例外
	/// </summary>
	public System.Exception Exception {
		get { return exception; }
		// Assigning null clears the exception but does not leave the Error phase.
		set {
			exception = value;
			if(value != null)
				ePhase = Phase.Error;
		}
	}
	
	/// <summary>
	/// リクエストが終了したかどうか
	/// </summary>
	public bool isDone {
		get 
		{ 
			return ePhase == Phase.Complete; 
		}
		// Setting false returns the request to WaitResponse unless it has already failed, so an
		// error cannot be cleared this way.
		set 
		{
			if (value) {
				ePhase = Phase.Complete;
			} else {
				if (ePhase != Phase.Error) {
					ePhase = Phase.WaitResponse;
				}
			}
		}
	}

	/// <summary>
	/// エラー扱いかどうか
	/// </summary>
	public bool isError {
		get {
			return ePhase == Phase.Error;
		}
	}
	
	/// <summary>
	/// リトライを行うために状態を初期化する
	/// </summary>
	public void ResetForRetry()
	{
		// Unlike commonInitialize, this keeps the URL, form, callbacks and ServerType, so the same
		// object can be sent again.
		exception = null;
		stReturn  = null;
		dcResponseHeader = null;
		ePhase = Phase.WaitResponse;
	}
	
	/// <summary>
	/// 初期化処理
	/// </summary>
	protected void commonInitialize(
		string			stURL,		// URL
		string			type		// リクエスト名（ログ表示用）
	)
	{
		this.stURL    = stURL;
		m_RequestType = type;
		this.exception = null;
		this.stReturn  = null;
		this.dcResponseHeader  = null;
		this.ePhase = Phase.WaitResponse;
		
		m_FuncObj = null;
		
		m_respDlgt       = null;
		m_respErrDlgt    = null;
		m_errmsgHandler  = null;
		m_errmsgHandlerFatal = null;
		sessionExist = true;
		// Defaults to SIM; the facade routes the request to the manager for this type, so a
		// factory for another server must set it.
		ServerType = SERVER_TYPE.SIM;
	}
}
