/*
 * Fades out with the guard collider blocking input. Once the fade stops, it finishes, hides the
 * slot list and releases the guard collider.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Slot
{
    [ActionCategory("Party")]
    public class SlotSecondFadeOutState : FsmStateAction
    {
        public SlotSecondFadeOutState()
        {
        }

        public override void OnEnter()
        {
            Singleton<SlotMain>.instance.guard_collider.SetActive(true);
            
            GameSystem.instance.fade.Fadeout(0.5f);
        }

        public override void OnUpdate()
        {
            if(!GameSystem.instance.fade.is_fadeing)
            {
                // Finish is called before the list is hidden, but both steps still run in the same
                // frame.
                Finish();
                Singleton<SlotMain>.instance.slot_list_holder.gameObject.SetActive(false);
                Singleton<SlotMain>.instance.guard_collider.SetActive(false);
            }
        }
    }
}
