/*
 * Shows a popup with the message held by GameSystem's cliant_comm and a single Retry button;
 * pressing it plays the select sound and finishes the state.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.Battle.State
{
    /// <summary>
    /// [PlayMaker] ロードエラー状態
    /// </summary>
    [ActionCategory( "BattleMain" )]
    public class LoadErrorState : FsmStateAction
    {
        /// <summary>
        /// [PlayMaker] ステート開始時に実行
        /// </summary>
        public override void OnEnter()
        {
            List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> choices
                = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
            choices.Add( new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(
                             PopupWindow.ButtonType.RETRY, new tk2dButton.ButtonHandlerDelegate(PopupCallback) ) );
            // Only a Retry choice is offered, so the popup cannot be dismissed any other way.
            GameSystem.instance.popup_window.Open( GameSystem.instance.cliant_comm.getMessage(), choices );
        }

        /// <summary>
        /// ポップアップウィンドウのコールバック
        /// </summary>
        /// <param name="source">選択されたコントロール</param>
        private void PopupCallback( tk2dButton source )
        {
            BattleScene.instance.PlaySe( "select" );
            Finish();
        }
    }
}
