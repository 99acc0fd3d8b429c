/*
 * Routes the confirm sequence by what the player owns. With SingleTicket it does nothing and sends
 * no event. Otherwise it disables the start button and sends Ticket when any ticket exists. If
 * there is none, it sends Ring with cost type FriendRing when rings cover consume_rings, or NoItem
 * with cost type None.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Slot
{
    [ActionCategory("Party")]
    public class SlotConfirmInitState : FsmStateAction
    {
        public SlotConfirmInitState()
        {
        }

        public override void OnEnter()
        {
            switch (Singleton<SlotMain>.instance.slot_cost_type)
            {
                case slotCostType.SingleTicket:
                    break;
                default:
                    Singleton<SlotMain>.instance.slot_data_display.setStartButtonEnable(false);
                    // Tickets are checked before rings, so Ticket is sent even when rings would
                    // suffice, and the cost type is left unchanged on that path.
                    if (Singleton<SlotMain>.instance.all_slot_ticket >= 1 ||
                        Singleton<SlotMain>.instance.single_slot_ticket >= 1)
                    {
                        Fsm.Event("Ticket");
                    }
                    else if (Singleton<SlotMain>.instance.have_ring >= Singleton<SlotMain>.instance.consume_rings)
                    {
                        Singleton<SlotMain>.instance.slot_cost_type = slotCostType.FriendRing;
                        Fsm.Event("Ring");
                    }
                    else
                    {
                        Singleton<SlotMain>.instance.slot_cost_type = slotCostType.None;
                        Fsm.Event("NoItem");
                    }
                    break;
            }
        }
    }
}
