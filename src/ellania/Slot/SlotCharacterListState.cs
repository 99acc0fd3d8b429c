/*
 * Entry state of the slot character list. It fades in, shows the list holder, hides the slot
 * detail display, rebuilds the icons from the player's card list and plays the list animations. It
 * finishes at once, but the Android back handler and the launcher panel stay enabled until OnExit
 * undoes both.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Slot
{
    [ActionCategory("Party")]
    public class SlotCharacterListState : FsmStateAction
    {
        public SlotCharacterListState()
        {
        }

        public override void OnEnter()
        {
            GameSystem.instance.fade.Fadein(0.5f);

            SlotListHolder slot_list_holder = Singleton<SlotMain>.instance.slot_list_holder;
            SlotCharaDataDisplay slot_data_display = Singleton<SlotMain>.instance.slot_data_display;
            slot_list_holder.gameObject.SetActive(true);
            slot_data_display.gameObject.SetActive(false);

            GameData game_data = GameSystem.instance.game_data;
            slot_list_holder.CreateIconList(game_data.card_list_);

            slot_list_holder.animation_back.setPoint(1);
            slot_list_holder.animation_title.setPoint(1);
            slot_list_holder.playAnim();

            // The handler stays subscribed after Finish, and OnExit removes it, so each enter must
            // be paired with an exit or the handler is added twice.
            Singleton<SlotMain>.instance.android_back_key.back += _pushAndroidBack;
            // The guard collider is turned off so the list takes touches, and OnExit turns it back
            // on.
            Singleton<SlotMain>.instance.guard_collider.SetActive(false);

            GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);

            Finish();
        }

        public override void OnExit()
        {
            Singleton<SlotMain>.instance.android_back_key.back -= _pushAndroidBack;
            Singleton<SlotMain>.instance.guard_collider.SetActive(true);

            GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
        }

        private void _pushAndroidBack()
        {
            Singleton<SlotMain>.instance.playSe("cancel");
            // The Back transition triggers OnExit, which removes this handler.
            Fsm.Event("Back");
        }
    }
}
