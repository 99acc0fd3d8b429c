/*
 * Ends the confirm sequence. The start button is re-enabled for every cost type except
 * SingleTicket, and the state finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Slot
{
    [ActionCategory("Party")]
    public class SlotConfirmEndState : FsmStateAction
    {
        public SlotConfirmEndState()
        {
        }

        public override void OnEnter()
        {
            switch (Singleton<SlotMain>.instance.slot_cost_type)
            {
                // With SingleTicket the start button is left in whatever state it is.
                case slotCostType.SingleTicket:
                    break;
                default:
                    Singleton<SlotMain>.instance.slot_data_display.setStartButtonEnable(true);
                    break;
            }

            Finish();
        }
    }
}
