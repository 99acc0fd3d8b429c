/*
 * Lets the player choose how to pay for a slot change. Three flags come from SlotMain's counts:
 * enough rings for consume_rings, at least one all-slot ticket, and at least one single-slot
 * ticket. They go to a ticket-check window together with four callbacks. Each callback stores a
 * cost type in SlotMain, which later states read to build messages and the server request. It also
 * records AllSlot, SingleSlot or FINISHED, which OnUpdate fires once that window is inactive.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;

namespace ellania.Slot
{
    [ActionCategory("Party")]
    public class SlotConfirmChooseTicketState : FsmStateAction
    {
        private string event_name_ = string.Empty;

        public SlotConfirmChooseTicketState()
        {
        }

        public override void OnEnter()
        {
            bool is_all_slot_ring = false;
            bool is_all_slot_ticket = false;
            bool is_single_slot_ticket = false;

            // Equality counts as enough: with have_ring 50 and consume_rings 50 the flag is set.
            if (Singleton<SlotMain>.instance.have_ring >= Singleton<SlotMain>.instance.consume_rings)
            {
                is_all_slot_ring = true;
            }

            if (Singleton<SlotMain>.instance.all_slot_ticket >= 1)
            {
                is_all_slot_ticket = true;
            }

            if (Singleton<SlotMain>.instance.single_slot_ticket >= 1)
            {
                is_single_slot_ticket = true;
            }

            List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> button_list =
                new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
            // The first three entries share ButtonType OK and differ only by their callback and
            // their order in the list: ring, all-slot ticket, single ticket, then close.
            button_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _AllSlotRingCallback));
            button_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _AllSlotTicketCallback));
            button_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _singleSlotCallback));
            button_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.CLOSE, _closeCallback));

            Singleton<SlotMain>.instance.slot_data_display.popup_ticket_Check_window.open(
                is_all_slot_ring, is_all_slot_ticket, is_single_slot_ticket, button_list);

            Singleton<SlotMain>.instance.android_back_key.back += _pushAndroidBack;
        }

        public override void OnUpdate()
        {
            if (!Singleton<SlotMain>.instance.slot_data_display.popup_ticket_Check_window.gameObject.activeSelf)
            {
                Fsm.Event(event_name_);
            }
        }

        public override void OnExit()
        {
            Singleton<SlotMain>.instance.android_back_key.back -= _pushAndroidBack;
        }

        /// <summary>
        /// Ring and all-slot ticket both lead to AllSlot, and only slot_cost_type tells them apart
        /// later.
        /// </summary>
        private void _AllSlotRingCallback(tk2dButton in_source)
        {
            Singleton<SlotMain>.instance.slot_cost_type = slotCostType.FriendRing;
            Singleton<SlotMain>.instance.playSe("select");

            event_name_ = "AllSlot";
        }

        private void _AllSlotTicketCallback(tk2dButton in_source)
        {
            Singleton<SlotMain>.instance.slot_cost_type = slotCostType.AllTicket;
            Singleton<SlotMain>.instance.playSe("select");

            event_name_ = "AllSlot";
        }

        private void _singleSlotCallback(tk2dButton in_source)
        {
            Singleton<SlotMain>.instance.slot_cost_type = slotCostType.SingleTicket;
            Singleton<SlotMain>.instance.playSe("select");

            event_name_ = "SingleSlot";
        }

        private void _closeCallback(tk2dButton in_source)
        {
            // The cost type is cleared to None before FINISHED, so states that branch on it see
            // that no payment was chosen.
            Singleton<SlotMain>.instance.slot_cost_type = slotCostType.None;
            Singleton<SlotMain>.instance.playSe("cancel");

            event_name_ = "FINISHED";
        }

        private void _pushAndroidBack()
        {
            // This closes the ticket-check window, not the shared popup, because that window is
            // the one this state opened.
            Singleton<SlotMain>.instance.slot_data_display.popup_ticket_Check_window.Close();
            _closeCallback(null);
        }
    }
}
