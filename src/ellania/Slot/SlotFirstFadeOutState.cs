/*
 * Fades out with input blocked, and once the fade stops it resets the slot screen. The reset
 * returns both side animations to point 0, hides the list, enables start, disables the ability
 * buttons, clears the cost type and disposes the character window. Finish runs only after the fade
 * ends.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Slot
{
    [ActionCategory("Party")]
    public class SlotFirstFadeOutState : FsmStateAction
    {
        public SlotFirstFadeOutState()
        {
        }

        public override void OnEnter()
        {
            Singleton<SlotMain>.instance.guard_collider.SetActive(true);

            GameSystem.instance.fade.Fadeout(0.5f);
        }

        public override void OnUpdate()
        {
            if (!GameSystem.instance.fade.is_fadeing)
            {
                Singleton<SlotMain>.instance.slot_data_display.left_animatnion.setPoint(0);
                Singleton<SlotMain>.instance.slot_data_display.right_animatnion.setPoint(0);
                Singleton<SlotMain>.instance.slot_list_holder.gameObject.SetActive(false);

                SlotCharaDataDisplay slot_data_display = Singleton<SlotMain>.instance.slot_data_display;
                slot_data_display.setStartButtonEnable(true);
                slot_data_display.setAbilityButtonEnable(false);

                Singleton<SlotMain>.instance.slot_cost_type = slotCostType.None;

                Singleton<SlotMain>.instance.slot_data_display.slot_character_window.dispose();

                // The guard collider is not released here, so input stays blocked after this state
                // finishes.
                Finish();
            }
        }
    }
}
