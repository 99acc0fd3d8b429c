/*
 * Tells the player to pick a slot, using a popup with one OK button. OK enables the ability
 * buttons and records OK, which OnUpdate fires once the popup has closed. This state has no
 * OnExit, so the back-key handler is removed inside the OK callback.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;

namespace ellania.Slot
{
    [ActionCategory("Party")]
    public class SlotConfirmChooseSlotPopupState : FsmStateAction
    {
        private string event_name_ = string.Empty;

        public SlotConfirmChooseSlotPopupState()
        {
        }

        public override void OnEnter()
        {
            string message = "変更したいスロットを\n　選択してください";
            List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> button_list =
                new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
            button_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _okCallback));

            GameSystem.instance.popup_window.Open(message, button_list);
            Singleton<SlotMain>.instance.android_back_key.back += _pushAndroidBackButton;
        }

        public override void OnUpdate()
        {
            if (!GameSystem.instance.popup_window.gameObject.activeSelf)
            {
                Fsm.Event(event_name_);
            }
        }

        private void _okCallback(tk2dButton in_source)
        {
            // The handler must be removed here: with no OnExit, it would otherwise stay attached
            // after the state is left.
            Singleton<SlotMain>.instance.android_back_key.back -= _pushAndroidBackButton;
            Singleton<SlotMain>.instance.slot_data_display.setAbilityButtonEnable(true);
            Singleton<SlotMain>.instance.playSe("select");
            event_name_ = "OK";
        }

        private void _pushAndroidBackButton()
        {
            // The popup is closed first because the back key bypasses its button, then the OK path
            // runs so the handler is removed and the buttons enabled.
            GameSystem.instance.popup_window.Close();
            _okCallback(null);
        }

    }
}
