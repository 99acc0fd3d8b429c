/*
 * Shows the client communication message in a popup with one OK button and hides the portal
 * launcher panel while it is open. The OK button and the Android back key both reach
 * _pushCallback. It plays a sound and asks the client communication layer to run its failure event
 * for the current server state. Only when that returns true is the panel shown again and the state
 * finished. OnEnter subscribes _back to the back-key event and _pushCallback removes it.
 */
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Portal;

namespace ellania.Battle {
/// <summary>
/// クエストリザルトエラー(ゲームエンド)ステート
/// </summary>
[ActionCategory("BattleMain")]
public class QuestResultErrorState : FsmStateAction
{
    /// <summary>
    /// Clip looked up by se_name_ in _pushCallback just before it is played.
    /// </summary>
    AudioClip se_clip_;

	string	se_name_	= string.Empty;

    /// <summary>
    /// 開始した際の処理.
    /// </summary>
    public override void OnEnter()
    {
        //android メニューボタン処理受け取り
        GameSystem.instance.popup_window.popup_window_common_setting.android_back_key.back += _back;

        LauncherController l_launcher_controll	= GameSystem.portal_manager._launcher_ctrl;
        if( l_launcher_controll != null )
        {
            //ポータル側の状態を制御
            l_launcher_controll.EnablePanel( false );
        }

		// Set before the popup opens so that both the button path and the back-key path have a
		// sound name.
		se_name_	= "select";
		string l_message = GameSystem.instance.cliant_comm.getMessage();
        Debug.Log("l_message:" + l_message);

        List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> sender = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
        sender.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _pushCallback));
        GameSystem.instance.popup_window.Open(l_message, sender);
    }
	
	private void _pushCallback(tk2dButton in_source)
	{
        //android メニューボタン処理解除
        GameSystem.instance.popup_window.popup_window_common_setting.android_back_key.back -= _back;

        se_clip_ = GameSystem.instance.popup_window.popup_window_common_setting._getSEChip( se_name_ );
        GameSystem.instance.audio_system.PlaySe(se_clip_);

        // 失敗時イベントが処理された場合はステート終了
        if (GameSystem.instance.cliant_comm.callFailureEvent(GameSystem.instance.cliant_comm.server_state))
        {
            LauncherController l_launcher_controll	= GameSystem.portal_manager._launcher_ctrl;
            if( l_launcher_controll != null )
            {
                //ポータル側の状態を制御
                l_launcher_controll.EnablePanel( true );
            }

            base.Finish();
        }
    }

    /// <summary>
    /// android メニューボタン、やり直し
    /// </summary>
    private void _back()
    {
        se_name_	= "select";
        // Null is passed as the source because _pushCallback never reads it. The popup is closed
        // here explicitly on the back-key path.
        _pushCallback( null );
        GameSystem.instance.popup_window.Close();
    }
}
}
