/*
 * Moves both side animations of the slot display to point 1 and fades in. Once the fade stops it
 * releases the guard collider and finishes, so input stays blocked for the whole fade.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Slot
{
    [ActionCategory("Party")]
    public class SlotSlideFadeInState : FsmStateAction
    {
        public SlotSlideFadeInState()
        {
        }

        public override void OnEnter()
        {
            Singleton<SlotMain>.instance.slot_data_display.left_animatnion.setPoint(1);
            Singleton<SlotMain>.instance.slot_data_display.right_animatnion.setPoint(1);
            GameSystem.instance.fade.Fadein(0.5f);
        }

        public override void OnUpdate()
        {
            if (!GameSystem.instance.fade.is_fadeing)
            {
                Singleton<SlotMain>.instance.guard_collider.SetActive(false);
                Finish();
            }
        }
    }
}
