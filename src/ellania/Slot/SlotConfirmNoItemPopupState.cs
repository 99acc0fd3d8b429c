/*
 * Shows a fixed message popup with one OK button and sends FINISHED once the popup has closed. The
 * OK button and the Android back key lead to the same callback, which plays a sound and records
 * the event. The back key also closes the popup itself, because it bypasses the button.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;

namespace ellania.Slot
{
    [ActionCategory("Party")]
    public class SlotConfirmNoItemPopupState : FsmStateAction
    {
        private string event_name_ = string.Empty;
        public SlotConfirmNoItemPopupState()
        {
        }

        public override void OnEnter()
        {
            string message = "友情リングが不足しています。";
            List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> button_list =
                new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
            button_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _noCallback));

            GameSystem.instance.popup_window.Open(message, button_list);
            Singleton<SlotMain>.instance.android_back_key.back += _pushAndroidBack;
        }

        public override void OnUpdate()
        {
            if (!GameSystem.instance.popup_window.gameObject.activeSelf)
            {
                Fsm.Event(event_name_);
            }
        }

        public override void OnExit()
        {
            Singleton<SlotMain>.instance.android_back_key.back -= _pushAndroidBack;
        }

        /// <summary>
        /// Both OK and the back key end here, so FINISHED is the only event this state sends.
        /// </summary>
        private void _noCallback(tk2dButton in_source)
        {
            Singleton<SlotMain>.instance.playSe("select");
            event_name_ = "FINISHED";
        }

        private void _pushAndroidBack()
        {
            GameSystem.instance.popup_window.Close();
            _noCallback(null);
        }
    }
}
