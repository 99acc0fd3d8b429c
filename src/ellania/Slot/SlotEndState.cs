/*
 * Leaves the slot screen by asking the scene manager for the scene named in SlotMain's
 * next_scene_name.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Slot
{
    [ActionCategory("Party")]
    public class SlotEndState : FsmStateAction
    {
        public SlotEndState()
        {
        }

        public override void OnEnter()
        {
            GameSystem.scene_manager.setScene(Singleton<SlotMain>.instance.next_scene_name, null);
        }
    }
}
