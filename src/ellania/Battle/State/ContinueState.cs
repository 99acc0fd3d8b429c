/*
 * Runs the continue and retire dialogs after a defeat, with auto battle turned off. Choosing
 * continue either fires the CONTINUE event or, when the iap flag asks for a purchase, opens a
 * yes/no popup: yes fires "iap", and no or the back key reopens the continue window. Declining
 * continue opens the retire window, where 1 finishes the state and any other value goes back to
 * the continue window.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.Battle.State
{
    /// <summary>
    /// [PlayMaker] コンティニュー状態
    /// </summary>
    [ActionCategory("BattleMain")]
    public class ContinueState : FsmStateAction
    {
        /// <summary>
        /// [PlayMaker] ステート開始時に実行
        /// </summary>
        public override void OnEnter()
        {
            var scene = BattleScene.instance;

            // 自動戦闘切る
            scene.SetAutoMode(false);

            OpenConrinueWindow(scene);
        }

        /// <summary>
        /// コンティニューウィンドウを開く
        /// </summary>
        /// <param name="scene">操作対象の BattleMain の制御クラス</param>
        private void OpenConrinueWindow(BattleScene scene)
        {
            scene.continue_window.Open(ContinueWindowCallback);
        }

        /// <summary>
        /// コンティニューコールバック関数
        /// 0:コンティニュー それ以外:リタイア
        /// </summary>
        /// <param name="response">結果値</param>
        /// <param name="iap">アイテム購入するか</param>
        private void ContinueWindowCallback(int response, bool iap)
        {
            var scene = BattleScene.instance;

            // Only 0 means continue; every other value is treated as retire.
            if (response == 0)
            {
                scene.PlaySe("select");
                if (iap)
                {
                    // The back key is pointed at the popup handler before the popup opens; both
                    // popup buttons clear it again through IAPConfirmation_OnClose.
                    scene.back_key_action_override = IAPConfirmation_OnBackKey;
                    List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> choices = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();

                    choices.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.NO, IAPConfirmationCallbackNo));
                    choices.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.YES, IAPConfirmationCallbackYes));
                    GameSystem.instance.popup_window.Open("マリアピースが不足しています。購入しますか？", choices);
                }
                else
                {
                    // No purchase is needed, so the FSM moves on through the CONTINUE event.
                    Fsm.Event("CONTINUE");
                }
            }
            else
            {
                scene.PlaySe("cancel");
                OpenRetireWindow(scene);
            }
        }

        private void IAPConfirmationCallbackNo(tk2dButton source)
        {
            var scene = BattleScene.instance;
            // 前に戻す
            IAPConfirmation_OnClose(scene);
            scene.PlaySe("cancel");
            OpenConrinueWindow(scene);
        }

        private void IAPConfirmationCallbackYes(tk2dButton source)
        {
            var scene = BattleScene.instance;
            // 前に戻す
            IAPConfirmation_OnClose(scene);
            scene.PlaySe("select");
            // The purchase is handled by whatever the FSM's "iap" event leads to.
            Fsm.Event("iap");
        }

        private void IAPConfirmation_OnBackKey()
        {
            // The back key bypasses the popup's buttons, so the popup is closed here before the No
            // path runs with a null source.
            GameSystem.instance.popup_window.Close();
            IAPConfirmationCallbackNo(null);
        }

        private void IAPConfirmation_OnClose(BattleScene scene)
        {
            scene.back_key_action_override = null;
        }

        /// <summary>
        /// リタイアウィンドウを開く
        /// </summary>
        /// <param name="scene">操作対象の BattleMain の制御クラス</param>
        private void OpenRetireWindow(BattleScene scene)
        {
            scene.retire_window.Open(RetireWindowCallback);
        }

        /// <summary>
        /// リタイアコールバック関数
        /// 1:リタイア 0:コンティニューに戻る
        /// </summary>
        /// <param name="response">結果値</param>
        private void RetireWindowCallback(int response)
        {
            var scene = BattleScene.instance;

            if (response == 1)
            {
                scene.PlaySe("select");
                // Retiring finishes the state without firing an event, unlike continue and
                // purchase, which fire named events.
                Finish();
            }
            else
            {
                scene.PlaySe("cancel");
                // Any value other than 1 returns to the continue window, so the player can move
                // between the two windows any number of times.
                OpenConrinueWindow(scene);
            }
        }
    }
}
