/*
 * Shows the client communication's message in the shared popup window with a single OK button. The
 * action finishes only when that button is pressed, so the FSM stays in this state until the
 * player confirms.
 */
using UnityEngine;
using System.Collections.Generic;
using ellania.Friend;
using HutongGames.PlayMaker;

namespace ellania.State
{
	[ActionCategory("Friend")]
	public class FriendErrorState : FsmStateAction
	{
		//=====================================================================
		// public Method :

		public override void OnEnter()
		{
			string l_message = GameSystem.instance.cliant_comm.getMessage();
			Debug.Log( "l_message:" + l_message );
			// Each pair binds a popup button type to the callback run when it is pressed; only OK
			// is given.
			List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> l_set_buttons = new List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			l_set_buttons.Add( new System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.OK, _pushCallback ));
			GameSystem.instance.popup_window.Open( l_message, l_set_buttons );
		}

		//=====================================================================
		// private Method :
		
		// ウインドウ閉ボタン のコールバック
		void _pushCallback( tk2dButton in_source )
		{
			// The sound comes from the search scene's singleton, so this action has to run while
			// that scene is loaded.
			Singleton<ellania.Friend.SearchSceneMain>.instance.playSe( "select" );
			Finish();
		}
	}
}
