/*
 * Shows the client communication message in a popup with a single OK button. The action finishes
 * only when OK is pressed, so the FSM waits on the error until then.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace ellania.State
{
    //エラー時の判断を行うステート
    [ActionCategory("Adventure")]
    public class ErrorState : FsmStateAction
    {
        /**
        * @brief OnEnter.
        */
        public override void OnEnter()
        {
            string message = GameSystem.instance.cliant_comm.getMessage();
            List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> delegate_list =
                        new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
            delegate_list.Add(
                new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(
                            PopupWindow.ButtonType.OK,
                            _pushCallback));
            GameSystem.instance.popup_window.Open(message, delegate_list);
        }

        private void _pushCallback(tk2dButton in_source)
        {
            // Finishing here lets the FSM take its next transition once the player has
            // acknowledged the error.
            Finish();
        }
    }
}
