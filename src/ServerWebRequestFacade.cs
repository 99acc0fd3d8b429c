/*
 * Entry point for game code and the bridge between transfer and parsing. Request builds a
 * ServerWebRequest through the caller's factory delegate and queues it on the manager for its
 * ServerType. Once the transfer ends, the manager calls StartResponse, which runs a coroutine that
 * builds a response object, parses the returned JSON into it and stores it under an integer
 * handle. The manager polls GetResponse with that handle and releases it with EndResponse.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Webリクエストを扱う窓口のシングルトン（Webリクエストのキューを作成してWebAccessManagerが処理する流れ）
/// </summary>
public class ServerWebRequestFacade : SingletonBase<ServerWebRequestFacade>
{
	// リクエスト処理通番
	private int mHandleCount = 0;

    // 処理終了したレスポンスを蓄積している辞書
	private Dictionary<int,ServerWebResponse> dicServerWebResponse = new Dictionary<int,ServerWebResponse>();

    ///<summary>
    ///タイムアウト発生時のフォーカスを制御する使用率(%)	
    ///</summary>
    public float mFrameOccupyRate = 0.9f;

    ///<summary>
    /// 最低フレーム型クライアント処理(60fps)の処理割合(%)	
    ///</summary>
    public float mFrameMinProcRate = 0.4f;

	// ServerWebRequestFacade処理だけを隔離シングルトンとする
	private ServerWebRequestFacade(){
		
	}

	public static ServerWebRequest Request(
												ServerResponseDelegate              rspDelegate, 
					                            ServerResponseDelegate              rspErrDelegate,		
		                                        ServerWebRequestFunctions                    funcs,
												ServerWebAccessManager.ErrorMessageHandler errmsgHandler = null,
												ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal = null)
	{
		// The request is queued immediately; the returned object can later be passed to Abort.
		return SingletonBase<ServerWebRequestFacade>.Instance._request( rspDelegate,rspErrDelegate,errmsgHandler,errmsgHandlerFatal,funcs);
	}

	public static int StartResponse(ServerWebRequest oServerWebRequest)
	{
		return SingletonBase<ServerWebRequestFacade>.Instance._response(oServerWebRequest);
	}
	
	public static ServerWebResponse GetResponse(int handle)
	{
		// Returns null both for unknown handles and for handles whose parse is still running or
		// has already been ended.
		if(SingletonBase<ServerWebRequestFacade>.Instance.dicServerWebResponse.ContainsKey(handle)){
			return SingletonBase<ServerWebRequestFacade>.Instance.dicServerWebResponse[handle];
		}
		return null;
	}

    public static  void EndResponse(int  handle)
    {
        // The entry is set to null rather than removed, so the dictionary keeps one key for each
        // handle ever issued.
        SingletonBase<ServerWebRequestFacade>.Instance.dicServerWebResponse[handle] = null;
    }

	public static void Abort(ServerWebRequest oServerWebRequest)
	{
		SingletonBase<ServerWebRequestFacade>.Instance._abort(oServerWebRequest);
	}
  

	/// <summary>
	/// インスタンスが「ユニークにできた」とき
	/// シングルトン準備ができたとき
	/// </summary>
	protected override void OnSingletonAwake ()
	{
		
	}
	/// <summary>
	/// インスタンスが「破棄された」とき
	/// シングルトン終了時に呼ばれる。
	/// </summary>
	protected override void OnSingletonDestroy ()
	{
		// Stopping the coroutines leaves the entry of any unfinished handle at null.
		base.StopAllCoroutines ();
	}


	private ServerWebRequest _request(
		ServerResponseDelegate rspDelegate, 
		ServerResponseDelegate rspErrDelegate,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
		ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
		ServerWebRequestFunctions funcs)
	{
		ServerWebRequest        oServerWebRequest   = funcs.ReqFactoryDelegate( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs );
            // Queuing happens at once; the send starts on a later Update of the manager.
            ServerWebAccessManager.Instance(oServerWebRequest.ServerType).Request( oServerWebRequest );        return oServerWebRequest;	
	}

	

	private int _response(ServerWebRequest oServerWebRequest)
	{
		// Handles start at 1 and increase by one per response.
		int handle = ++mHandleCount; 
		// StartCoroutine runs the coroutine up to its first yield before returning, so for a
		// failed transfer the response is already stored when the handle is returned.
		StartCoroutine( _response_core(oServerWebRequest,handle) );
		return handle;
	}
    private IEnumerator _response_core(ServerWebRequest oServerWebRequest, int handle)
    {
        dicServerWebResponse[handle] = null;

        ServerWebResponse   oResponse       = oServerWebRequest.m_FuncObj.RespFactoryDelegate();

		if( oResponse == null ){
			// ErrorResponse is used when the command's factory gives no response object, so the
			// manager always receives something to inspect.
			oResponse = new ErrorResponse();
		}

        if ( oServerWebRequest.Exception != null ){
			// Exceptions whose message contains Server closed the connection are wrapped in a
			// generic message, with the original kept as the inner exception; others are passed on
			// unchanged.
			if(oServerWebRequest.Exception.Message.IndexOf("Server closed the connection") >= 0){
				oResponse.SetException(new System.Exception( "通信エラーが発生しました。", oServerWebRequest.Exception ));
			}else{
				oResponse.SetException(oServerWebRequest.Exception);
			}
			dicServerWebResponse[handle] = oResponse;
			yield  break;
        }

        ServerSimpleJSONAsync   oSimpleJSON         = null;

        try
        {
			oSimpleJSON = new ServerSimpleJSONAsync( oServerWebRequest.stReturn, true ); // JSONとして使う場合は trueにする。
        } 
		catch (Exception ex)
        {
			// A failure in the constructor is stored as the response's exception, and no parsing
			// is done.
			oResponse.SetException(ex);
			dicServerWebResponse[handle] = oResponse;
			yield  break;
        }
		IEnumerator en = oSimpleJSON.parseAsync();
		yield return en;

		// The same enumerator is then advanced by hand, with the parser's exception checked after
		// each step; if the enumerator has already ended, the loop body does not run.
		while(en.MoveNext()){ // 処理済みが続く為、ここでも確認する。
			if( oSimpleJSON.Exception != null ){
				oResponse.SetException( oSimpleJSON.Exception );
				dicServerWebResponse[handle] = oResponse;
				yield break;
			}
		}

		Dictionary<string,object>  oResponsePacket     = oSimpleJSON.ResultDictionary;

		// A parse that yields no dictionary is replaced by a packet with res_code -1 and a
		// placeholder message, so ParseResponse still receives a failure code.
		if( oResponsePacket == null ){
			oResponsePacket     = new Dictionary<string,object>();
			oResponsePacket["res_code"] = -1;
			oResponsePacket["error_msg"] = "(no message)";
		}
		en = oResponse.ParseResponse( oResponsePacket  );
		yield return en;
		// The same hand-driven check is applied to ParseResponse, stopping early once the response
		// records an exception.
		while(en.MoveNext()){ // 処理済みが続く為、ここでも確認する。
			if( oResponse.exception != null ){
				dicServerWebResponse[handle] = oResponse;
				yield break;
			}
		}
		// Storing the response here is what makes GetResponse return it.
		dicServerWebResponse[handle] = oResponse;
    }
	
	
	
	/// <param name="oServerWebRequest">中止するリクエストデータ</param>
	private void _abort(ServerWebRequest oServerWebRequest)
	{
			// Passes the abort to the manager for the request's type, which cancels the request if
			// it is current or removes it if it is queued.
			ServerWebAccessManager.Instance(oServerWebRequest.ServerType).Abort(oServerWebRequest);
	}
}
