/*
 * Drives the slot-change effect each frame using SlotMain's counters. A single-ticket change
 * requests the effect for the chosen slot until effect_end_counter rises above zero. An all-slot
 * change requests the all-slot effect until the counter reaches the character's max_slot from
 * master data. Then, or at once when no cost type is set, the state resets the cost type, the
 * chosen slot and both counters, and sends EffectEnd.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Slot
{
    [ActionCategory("Party")]
    public class SlotResultState : FsmStateAction
    {
        private SlotMain slot_main_ = null;

        public SlotResultState()
        {
        }

        public override void OnEnter()
        {
            slot_main_ = Singleton<SlotMain>.instance;
        }

        public override void OnUpdate()
        {
            if (slot_main_.slot_cost_type == slotCostType.None)
            {
                Debug.LogWarning("Effect None");
                _effectEnd();
                return;
            }

            if (slot_main_.slot_cost_type == slotCostType.SingleTicket)
            {
                if (0 >= slot_main_.effect_end_counter)
                {
                    slot_main_.createSlotEffect(slot_main_.slot_data_display.slot_data.single_number);
                }
                else
                {
                    _effectEnd();
                }
            }
            else
            {
                // Example: with max_slot 4, effects are requested while effect_end_counter is 0 to
                // 3, and the state ends at 4.
                int max_slot = GameSystem.master_storage.getCharacter(
                    slot_main_.char_icon.card_entity.base_.base_id).max_slot;

                if (slot_main_.effect_end_counter < max_slot)
                {
                    slot_main_.createSlotAllEffect();
                }
                else
                {
                    _effectEnd();
                }
            }
        }

        private void _effectEnd()
        {
            slot_main_.slot_cost_type = slotCostType.None;
            // -1 restores the no-slot-chosen value that SlotConnectState sends for all-slot
            // changes.
            slot_main_.slot_data_display.slot_data.single_number = -1;
            slot_main_.active_effect_counter = 0;
            slot_main_.effect_end_counter = 0;
            Fsm.Event("EffectEnd");
        }
    }
}
