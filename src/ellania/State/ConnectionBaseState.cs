/*
 * Base flow for server-connection states. _request shows a short loading wait, clears the shared
 * response slot and sends the request with _requestCallback as the completion handler. The
 * callback ends the wait, stores the response and the popped server status in the shared client
 * comm data, then calls the success hook (Finish by default) or the failure hook (the "Error"
 * event). Subclasses override these hooks.
 */
using UnityEngine;
using HutongGames.PlayMaker;

#pragma warning disable 219 // 警告

namespace ellania.State
{
/*! Connection class */
[ActionCategory("ellania")]
public class ConnectionBaseState : FsmStateAction
{
	public ConnectionBaseState(){}

	/// <summary>
	/// 通信成功時の処理
	/// </summary>
	protected virtual void _requestSuccess( ServerWebResponse in_response )
	{
		// リクエスト成功.
		Finish();
	}
	
	/// <summary>
	/// 通信失敗時の処理
	/// </summary>
	protected virtual void _requestFailure( ServerWebResponse in_response )
	{
		// リクエスト失敗.
		Fsm.Event( "Error" );
	}
	
	/// <summary>
	/// リクエスト開始
	/// </summary>
	protected virtual void _request( object in_func )
	{
		// 通信開始前のウェイトをかける
		GameSystem.instance.loading.StartShortLoading();
		
		GameSystem.instance.cliant_comm.response_data = null;
		// in_func must be a ServerWebRequestFunctions; any other type makes the cast throw.
		ServerComm.Request( (ServerWebRequestFunctions)in_func, _requestCallback );
	}
	
	/// <summary>
	/// 通信のコールバック
	/// </summary>
	protected virtual void _requestCallback( ServerWebResponse in_response )
	{
		GameSystem.instance.loading.EndLoading();
		GameSystem.instance.cliant_comm.response_data = in_response;
		// Error states later read this server_state to decide their message and failure handling.
		GameSystem.instance.cliant_comm.server_state = ServerComm.PopStatus();
		
		if( in_response.IsSuccess() ) {
			Debug.Log( "Success." );
			_requestSuccess( in_response );
		} else {
			Debug.Log( "Failure." + in_response.exception.Message );
			Debug.LogError( "ErrorState:" + GameSystem.instance.cliant_comm.server_state );
			_requestFailure( in_response );
		}
	}
}

}
#pragma warning restore 219 // 警告
