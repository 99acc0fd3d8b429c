/*
 * Shows the client communication message in a popup whose only button is RETRY. Pressing it plays
 * the select sound and finishes the state, and the next step is left to the FSM's transition.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
    /// <summary>
    /// 戦闘ステート：リザルト通信エラー
    /// </summary>
    [ActionCategory("BattleMain")]
    public class StrongestPlayoff_ResultConnectionErrorState : FsmStateAction
    {
        /// <summary>
        /// ステート開始時の処理
        /// </summary>
        public override void OnEnter()
        {
            List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> buttons = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
            buttons.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.RETRY, PopupCallback));

            GameSystem.instance.popup_window.Open(GameSystem.instance.cliant_comm.getMessage(), buttons);
        }

        void PopupCallback(tk2dButton source)
        {
            BattleScene.instance.PlaySe("select");

            // 終了
            Finish();
        }
    }
}
