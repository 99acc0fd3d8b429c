/*
 * While a non-battle adventure runs, polls on every update until no fade is running, then shows
 * the first button in the system's list and stops polling.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Adventure {
    [ActionCategory("Adventure")]
    public class MainState : AdventureStateBase {

        private System.Action skip_event_ = null;

        public override void OnEnter() {
            base.OnEnter();
            if (!adventure_ctl_.battle_adventure) {
                skip_event_ += _skipButtonActive;
            }
        }

        public override void OnUpdate() {
            if (skip_event_ != null) {
                skip_event_();
            }
        }

        public override void OnExit() {
            adventure_ctl_ = null;
        }


        private void _skipButtonActive() {
            if (GameSystem.instance.fade.is_fading == false) {
                // The handler removes itself, so the button is activated only once per entry;
                // battle adventures leave the delegate empty.
                skip_event_ -= _skipButtonActive;
                adventure_ctl_.adventure_system_main.button_list[0].gameObject.SetActive(true);
            }
        }
    }
}
