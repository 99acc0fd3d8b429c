/*
 * Entry and exit actions for the training top screen. Entry blocks input behind the guard collider
 * while the global fade runs out. Once the fade is done, it shows the top screen, rechecks the
 * training button, resets the holder animation and material selection, and drops the guard. Exit
 * reverses the top screen animation while fading. Once both are finished, it hides the top screen
 * and starts spawning the character list.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.CharacterInfo;

namespace ellania
{
    namespace Training
    {
        // ==============================================================================
        // ステートクラス
        // ==============================================================================

        // 育成訓練への入場アクション
        [ActionCategory("Party")]
        public class TrainingMainInState : HutongGames.PlayMaker.FsmStateAction
        {
            private TrainingMain training_main_;
            private FadeQuad fade_;

            public override void OnEnter()
            {
                training_main_ = Singleton<TrainingMain>.instance;
                fade_ = GameSystem.instance.fade;
                training_main_.guard_collider.SetActive(true);
                fade_.Fadeout();
            }

            public override void OnUpdate()
            {
                // All setup waits until the fade has finished, so none of it is visible while the
                // screen is fading.
                if (!fade_.is_fadeing)
                {
                    training_main_.training_top.gameObject.SetActive(true);
                    training_main_.training_top.checkTrainingButton();
                    // Point 0 places the list holder at its starting position.
                    // TrainingLoadIconState uses point 1 on come-back instead.
                    training_main_.training_list_holder.move_animation.resetPoint(0);
                    training_main_.training_list_holder.resetMaterialCharacter(false);

                    training_main_.guard_collider.SetActive(false);

                    Finish();
                }
            }
        }

        // 育成訓練退場アクション
        [ActionCategory("Party")]
        public class TrainingMainOutState : HutongGames.PlayMaker.FsmStateAction
        {
            private TrainingTop training_top_;
            private TrainingListHolder training_holder_;
            private FadeQuad fade_;

            public override void OnEnter()
            {
                training_top_ = Singleton<TrainingMain>.instance.training_top;
                training_holder_ = Singleton<TrainingMain>.instance.training_list_holder;

                training_top_.move_animation.reverse();
                fade_ = GameSystem.instance.fade;
                fade_.Fadeout();
            }

            public override void OnUpdate()
            {
                // Both the reversed animation and the fade must be complete before the top screen
                // is hidden.
                if (training_top_.move_animation.isEnd() && !fade_.is_fadeing)
                {
                    training_top_.gameObject.SetActive(false);
                    // Spawning starts only after the top screen is hidden.
                    training_holder_.character_list.startSpawn();

                    Finish();
                }
            }
        }
    }
}
