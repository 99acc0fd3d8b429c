/*
 * On entering the state it sends a request to url_ through the shared WWW manager. Callback passes
 * the response text to the overridable ConnectSuccess hook and finishes, or fires the FSM's
 * "Error" event when the request reports an error.
 */
using UnityEngine;
using System;
using System.Text;
using HutongGames.PlayMaker;

namespace ellania.State
{
/*! Connect class */
[ActionCategory("ellania")]
public class ConnectState : FsmStateAction
{
	/*! 接続先URL.
	 * .
	 */
	public string url_ = string.Empty;

	/// <summary>
	/// 開始時のイベント
	/// </summary>
	public override void OnEnter()
	{
		Request();
	}

	protected void Callback(WWW www)
	{
		if( string.IsNullOrEmpty( www.error ) )
		{
			Byte[] memory = Encoding.UTF8.GetBytes( www.text ); 
			ConnectSuccess( Encoding.UTF8.GetString( memory, 0, memory.Length ) );
			base.Finish();
		}
		else
		{
			Fsm.Event( "Error" );
		}
	}
	
	/*! リクエスト実行. */
	protected virtual void Request()
	{
		// Subclasses can override Request to change how the call is made, but Callback must remain
		// the completion handler.
		GameSystem.instance.www_manager.Request( url_, Callback );
	}
	
	/*! コネクト成功. */
	protected virtual void ConnectSuccess( string response ){}
}

}
