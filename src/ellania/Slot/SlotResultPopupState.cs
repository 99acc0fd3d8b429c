/*
 * Reports a finished slot change. It releases the guard collider, refreshes user data through
 * SlotMain and opens a one-button popup. OK, or the Android back key, re-enables the back and
 * start buttons and sends Touch.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;

namespace ellania.Slot
{
    [ActionCategory("Party")]
    public class SlotResultPopupState : FsmStateAction
    {
        public SlotResultPopupState()
        {
        }

        public override void OnEnter()
        {
            Singleton<SlotMain>.instance.guard_collider.SetActive(false);

            Singleton<SlotMain>.instance.updateUserData();

            string message = "スロットが変更されました。";
            List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> button_list =
                new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
            button_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _okCallback));

            GameSystem.instance.popup_window.Open(message, button_list);
            Singleton<SlotMain>.instance.android_back_key.back += _pushAndroidBack;
        }

        public override void OnExit()
        {
            Singleton<SlotMain>.instance.android_back_key.back -= _pushAndroidBack;
        }

        private void _okCallback(tk2dButton in_source)
        {
            SlotCharaDataDisplay slot_data_display = Singleton<SlotMain>.instance.slot_data_display;
            slot_data_display.setBackButtonEnable(true);
            slot_data_display.setStartButtonEnable(true);

            Singleton<SlotMain>.instance.playSe("select");
            // Touch is sent from inside the callback, so the transition happens on the press
            // rather than when the popup closes.
            Fsm.Event("Touch");
        }

        private void _pushAndroidBack()
        {
            // The popup is closed first because the back key bypasses its button.
            GameSystem.instance.popup_window.Close();
            _okCallback(null);
        }
    }
}
