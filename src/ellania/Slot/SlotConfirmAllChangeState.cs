/*
 * Asks the player to confirm changing every slot at once, with the message chosen by the cost type
 * stored earlier in SlotMain. The friend-ring message embeds consume_rings in full-width digits,
 * and the all-ticket message names one ticket. Each popup button records only YES or NO and plays
 * a sound. OnUpdate fires that recorded event once the popup's game object is inactive. The
 * Android back key closes the popup and takes the NO path.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;

namespace ellania.Slot
{
    [ActionCategory("Party")]
    public class SlotConfirmAllChangeState : FsmStateAction
    {
        /// <summary>
        /// This is the event to fire after the popup closes. It is set by a button callback and
        /// stays empty until one runs.
        /// </summary>
        private string event_name_ = string.Empty;

        public SlotConfirmAllChangeState()
        {
        }

        public override void OnEnter()
        {
            string message = string.Empty;
            if (Singleton<SlotMain>.instance.slot_cost_type == slotCostType.FriendRing)
            {
                message =
                    "全てのスロットが変更されます。\n\n" +
                    "　消費：友情リング　" + NumConvMultiByte(Singleton<SlotMain>.instance.consume_rings) + "個\n\n" +
                    "　　 よろしいですか？";
            }
            else if (Singleton<SlotMain>.instance.slot_cost_type == slotCostType.AllTicket)
            {
                message =
                    "全てのスロットが変更されます。\n\n" +
                    "　消費：タイプ抽選券　１枚\n\n" +
                    "　　　よろしいですか？";
            }
            else
            {
                // For any other cost type the message stays empty and a warning is logged, but the
                // popup still opens below.
                Debug.LogWarning("slotCostType No Set");
            }

            List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> button_list =
                new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
            button_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.NO, _noCallback));
            button_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.YES, _yesCallback));

            GameSystem.instance.popup_window.Open(message, button_list);
            Singleton<SlotMain>.instance.android_back_key.back += _pushAndroidBack;
        }

        public override void OnUpdate()
        {
            // The transition is driven by the popup closing, not by the button press, so the event
            // fires on the first frame the window is gone.
            if (!GameSystem.instance.popup_window.gameObject.activeSelf)
            {
                Fsm.Event(event_name_);
            }
        }

        public override void OnExit()
        {
            Singleton<SlotMain>.instance.android_back_key.back -= _pushAndroidBack;
        }

        private void _yesCallback(tk2dButton in_source)
        {
            Singleton<SlotMain>.instance.playSe("dicide");
            event_name_ = "YES";
        }

        private void _noCallback(tk2dButton in_source)
        {
            Singleton<SlotMain>.instance.playSe("cancel");
            event_name_ = "NO";
        }

        private void _pushAndroidBack()
        {
            // The popup is closed here because the back key does not go through a popup button,
            // and the NO path is reused after that.
            GameSystem.instance.popup_window.Close();
            _noCallback(null);
        }

        /// <summary>
        /// Converts a non-negative int to full-width digits. It counts the digits, stores them
        /// lowest first, then reads the array backwards. Example: 120 gives num_count 3 and
        /// num_array {0,2,1}, and the output reads indexes 2, 1, 0 as full-width 1, 2, 0. Zero
        /// yields one digit.
        /// </summary>
        private string NumConvMultiByte(int number)
        {
            string number_text = "０１２３４５６７８９";
            int num_count = 1;
            int[] num_array;

            string num_converter = string.Empty;

            int i_comp = number;
            // Each division drops one digit: 120 becomes 12, then 1, so num_count ends at 3.
            while (i_comp >= 10)
            {
                i_comp = i_comp / 10;
                num_count++;
            }
            num_array = new int[num_count];

            int j = 1;
            int x = number;
            // Index 0 holds the ones digit, and each loop pass stores the next higher digit at
            // j-1.
            num_array[0] = x % 10;
            while (x >= 10)
            {
                x = x / 10;
                j++;
                num_array[j - 1] = x % 10;
            }

            for (int i = num_count - 1; i >= 0; i--)
            {
                // Each digit value doubles as the offset of its full-width character in
                // number_text.
                num_converter += number_text.Substring(num_array[i], 1);
            }

            return num_converter;
        }
    }
}
