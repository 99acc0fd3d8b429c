/*
 * Shows the server's error message after a failed follow request and routes the FSM once the
 * player acknowledges it. OnEnter hooks the popup's Android back key, hides the portal launcher
 * panel if one exists, and opens a popup with one OK button. The OK button and the back key both
 * lead to _pushCallback, which unhooks the back key, plays the select sound and asks the client
 * comm layer to handle the failure.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Battle.State.Result
{
    [ActionCategory("BattleResultFollow")]
    public class BattleResultFollowError : FsmStateAction
    {
        // =======================================================================
        // 変数の宣言
        // =======================================================================
        private string se_name_ = string.Empty;
        private AudioClip se_clip_;

        // =======================================================================
        // Public関数
        // =======================================================================
        public override void OnEnter()
        {
            GameSystem.instance.popup_window.popup_window_common_setting.android_back_key.back += _back;

            // 再起動用ダイアログが起動する為、ポータル画面を非表示にします。
            if (GameSystem.portal_manager._launcher_ctrl != null)
            {
                GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
            }

            se_name_ = "select";

            string l_message = GameSystem.instance.cliant_comm.getMessage();
            Debug.Log("l_message:" + l_message);

            List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>  element_list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
            element_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _pushCallback));
            GameSystem.instance.popup_window.Open(l_message, element_list);
        }

        // =======================================================================
        // Private関数
        // =======================================================================
        private void _pushCallback(tk2dButton in_source)
        {
            // Unhooking first means a later back press cannot run this handler a second time.
            GameSystem.instance.popup_window.popup_window_common_setting.android_back_key.back -= _back;

            // SE再生（クリック音to）
            se_clip_ = GameSystem.instance.popup_window.popup_window_common_setting._getSEChip(se_name_);
            GameSystem.instance.audio_system.PlaySe( se_clip_ );

            //エラーのコールバック
            if (GameSystem.instance.cliant_comm.callFailureEvent( GameSystem.instance.cliant_comm.server_state ) == true) {
                // 通常エラー
                int l_error_code = BattleScene.instance.battle_result.error_res_code;
                // error_res_code is written by BattleResultFollowRequest._requestFailure. A match
                // with ERR_FRIEND_OVER_REQUEST_CNT raises Over and any other code finishes; when
                // callFailureEvent returns false, neither happens.
                int l_over_code = BattleScene.instance.battle_result.ERR_FRIEND_OVER_REQUEST_CNT;
                if( l_error_code == l_over_code ){
                    Fsm.Event("Over");
                } else {
                    Finish();
                }
            }
        }
        private void _back()
        {
            se_name_ = "select";
            // _pushCallback does not read in_source, so null is passed; the popup is closed here
            // because no popup button was pressed.
            _pushCallback(null);
            GameSystem.instance.popup_window.Close();
        }
    }
}
