/*
 * Error popup state. On entering, it hooks the Android back key, disables the portal launcher
 * panel and opens a popup with the client comm message and one OK button. Pressing OK or back
 * removes the back handler, plays the "select" sound and asks client comm to run the failure event
 * for the stored server state. Only when that call returns true is the launcher panel re-enabled
 * and the state finished.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace ellania.State
{
/*! Connection class */
[ActionCategory("ellania")]
public class ConnectionErrorState : FsmStateAction
{
	private AudioClip se_clip_ = null;
	private string	se_name_ = string.Empty;
	
	/// <summary>
	/// 開始時のイベント
	/// </summary>
	public override void OnEnter()
	{
		// This handler is removed in _pushCallback, so both the button path and the back path
		// detach it.
		GameSystem.instance.popup_window.popup_window_common_setting.android_back_key.back += _back;
		
		// ポータルのボタンを無効にします
		if( GameSystem.portal_manager._launcher_ctrl != null ){
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
		}

		se_name_ = "select";
		string	l_message = GameSystem.instance.cliant_comm.getMessage();
		Debug.Log( "l_message:" + l_message );
		List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>	buttons = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
		buttons.Add( new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.OK, _pushCallback ) );
		GameSystem.instance.popup_window.Open( l_message, buttons );
	}

	/// <summary>
	/// ボタンを押した時のコールバック
	/// </summary>
	private void _pushCallback( tk2dButton in_source )
	{
		GameSystem.instance.popup_window.popup_window_common_setting.android_back_key.back -= _back;
		
		se_clip_ = GameSystem.instance.popup_window.popup_window_common_setting._getSEChip( se_name_ );
		GameSystem.instance.audio_system.PlaySe( se_clip_ );
		// When callFailureEvent returns false, the state stays active and the launcher panel stays
		// disabled.
		if( GameSystem.instance.cliant_comm.callFailureEvent( GameSystem.instance.cliant_comm.server_state ) ) {
			// ポータルのボタンを有効にします
			if( GameSystem.portal_manager._launcher_ctrl != null ){
				GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
			}
			Finish();
		}
	}

	/// <summary>
	/// androidの戻る処理
	/// </summary>
	private void _back()
	{
		se_name_ = "select";
		// The back key has no button source, so null is passed, and the popup is then closed here
		// explicitly.
		_pushCallback( null );
		GameSystem.instance.popup_window.Close();
	}
}

}
