/*
 * Confirms changing one chosen slot, paid for with a single-slot ticket. The slot number shown is
 * single_number plus one. YES turns the ability buttons off and NO turns them back on, and each
 * also records its event, which OnUpdate fires once the popup has closed. The Android back key
 * closes the popup and follows the NO path.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;

namespace ellania.Slot
{
    [ActionCategory("Party")]
    public class SlotConfirmChooseSlotConfirmState : FsmStateAction
    {
        private string event_name_ = string.Empty;
        public SlotConfirmChooseSlotConfirmState()
        {
        }

        public override void OnEnter()
        {
            // single_number is zero-based, so slot 0 is shown to the player as 1.
            int slot_num = Singleton<SlotMain>.instance.slot_data_display.slot_data.single_number + 1;
            string message =
                    "フリースロット" + slot_num + "　を変更します。\n\n" +
                    " 消費：タイプ抽選券・単　１枚\n\n" +
                    "　　　よろしいですか？";
            List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> button_list =
                new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
            button_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.NO, _noCallback));
            button_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.YES, _yesCallback));

            GameSystem.instance.popup_window.Open(message, button_list);
            Singleton<SlotMain>.instance.android_back_key.back += _pushAndroidBack;
        }

        public override void OnUpdate()
        {
            if(!GameSystem.instance.popup_window.gameObject.activeSelf)
            {
                Fsm.Event(event_name_);
            }
        }

        public override void OnExit()
        {
            Singleton<SlotMain>.instance.android_back_key.back -= _pushAndroidBack;
        }

        private void _noCallback(tk2dButton in_source)
        {
            // Backing out re-enables the ability buttons, so another slot can be picked.
            Singleton<SlotMain>.instance.slot_data_display.setAbilityButtonEnable(true);
            Singleton<SlotMain>.instance.playSe("cancel");
            event_name_ = "NO";
        }

        private void _yesCallback(tk2dButton in_source)
        {
            // On YES the ability buttons stay off, and nothing in this state turns them back on.
            Singleton<SlotMain>.instance.slot_data_display.setAbilityButtonEnable(false);
            Singleton<SlotMain>.instance.playSe("dicide");
            event_name_ = "YES";
        }

        private void _pushAndroidBack()
        {
            GameSystem.instance.popup_window.Close();
            _noCallback(null);
        }
    }
}
