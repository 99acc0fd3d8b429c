/*
 * Keeps the training top screen interactive while the state is active. On entry it hooks the
 * Android back key, plays the top animations, drops the guard collider and enables the launcher
 * panel. Exit undoes each of these, so the back key only acts here and input is blocked again
 * outside this state.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania
{
    namespace Training
    {
        // ==============================================================================
        // ステートクラス
        // ==============================================================================

        // 育成訓練トップ画面アクション
        [ActionCategory("Party")]
        public class TrainingTopState : HutongGames.PlayMaker.FsmStateAction
        {

            private TrainingMain training_main_;

            public override void OnEnter()
            {
                training_main_ = Singleton<TrainingMain>.instance;
                TrainingTop training_top = training_main_.training_top;

                // The handler is added on every entry. OnExit must remove it, or a second entry
                // would run it twice per back press.
                training_main_.android_back_key.back += _androidBackButton;
                training_top.move_animation.play();
                training_top.animation_back.setPoint(1);
                training_top.animation_title.setPoint(1);

                training_main_.guard_collider.SetActive(false);

                GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
            }

            public override void OnExit()
            {
                training_main_.android_back_key.back -= _androidBackButton;
                training_main_.guard_collider.SetActive(true);
                // The panel is disabled only if the launcher controller still exists at exit time.
                if (GameSystem.portal_manager._launcher_ctrl != null)
                {
                    GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
                }
            }

            private void _androidBackButton()
            {
                training_main_.playSe("cancel");
                // "Back" is sent to TrainingMain's main FSM, not to this action's own FSM.
                training_main_.main_fsm.SendEvent("Back");
            }
        }
    }
}
