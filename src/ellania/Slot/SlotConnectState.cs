/*
 * Sends a slot-type change request for the character in the slot display and applies the server's
 * answer to local data. The stored cost type picks the type code and whether a slot index is sent.
 * On success, the returned slots are copied to after_slot_data_list and written onto the matching
 * card, and the ring and ticket counts are replaced with the server's. On failure, the guard
 * collider is released before the base class handles it.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania.Slot
{
    [ActionCategory("Party")]
    public class SlotConnectState : ConnectionLauncherDesableState
    {
        public SlotConnectState()
        {
        }

        public override void OnEnter()
        {
            // The guard collider blocks input during the request. It is released here only on
            // failure; success leaves it active.
            Singleton<SlotMain>.instance.guard_collider.SetActive(true);

            SlotCharaDataDisplay slot_data_display = Singleton<SlotMain>.instance.slot_data_display;

            // -1 stands for no single slot, and only SingleTicket sends a real index.
            int single_number = -1;
            int slot_type = -1;
            if (Singleton<SlotMain>.instance.slot_cost_type == slotCostType.FriendRing)
            {
                single_number = -1;
                slot_type = 13;
            }
            else if (Singleton<SlotMain>.instance.slot_cost_type == slotCostType.AllTicket)
            {
                single_number = -1;
                slot_type = 15;
            }
            else if (Singleton<SlotMain>.instance.slot_cost_type == slotCostType.SingleTicket)
            {
                single_number = slot_data_display.slot_data.single_number;
                slot_type = 16;
            }
            else
            {
                // With no cost type the request is still sent, with -1 for both values.
                Debug.LogError("slot_cost_type NONE");
            }

            _request(AbilitySlotTypeChangeRequest.Create(
                slot_data_display.slot_data.instance_id,
                single_number,
                slot_type
                ));
        }

        protected override void _requestSuccess(ServerWebResponse in_response)
        {
            AbilitySlotTypeChangeResponse response = in_response as AbilitySlotTypeChangeResponse;

            // The returned slot array is wrapped in a new list, while card.slot below takes the
            // array itself.
            Singleton<SlotMain>.instance.after_slot_data_list =
                new System.Collections.Generic.List<SlotData>(response.card_data.slot);

            foreach (CardData card in GameSystem.instance.game_data.card_list_)
            {
                // Only the first card with the returned card_id is updated; if none matches, the
                // card list is left as it was.
                if (card.card_id == response.card_data.card_id)
                {
                    card.slot = response.card_data.slot;
                    break;
                }
            }

            SlotItemData slot_item_data = GameSystem.instance.game_data.slot_item_data_;
            slot_item_data.ring_num = response.ring_num;
            slot_item_data.slot_lot_all_ticket = response.slot_lot_all_ticket;
            slot_item_data.slot_lot_single_ticket = response.slot_lot_single_ticket;

            Finish();
        }

        protected override void _requestFailure(ServerWebResponse in_response)
        {
            Singleton<SlotMain>.instance.guard_collider.SetActive(false);
            base._requestFailure(in_response);
        }
    }
}
