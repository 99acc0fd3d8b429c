/*
 * Starts both the global fade and TrainingMain's own fade quad fading in, the latter with 0.5
 * passed to Fadein. The action finishes only once neither is still fading.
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

        // 育成訓練ＦａｄｅＩｎアクション
        [ActionCategory("Party")]
        public class TrainingFadeInState : HutongGames.PlayMaker.FsmStateAction
        {

            private FadeQuad fade_;
            private FadeQuad main_fade_;
            
            public override void OnEnter()
            {
                fade_ = GameSystem.instance.fade;
                fade_.Fadein();

                main_fade_ = Singleton<TrainingMain>.instance.fade_quad;
                main_fade_.Fadein(0.5f);
            }

            public override void OnUpdate()
            {
                // Both fades are checked because their durations can differ, and finishing on the
                // first would leave the other mid-fade.
                if (!fade_.is_fadeing && !main_fade_.is_fadeing)
                {
                    Finish();
                }
            }
        }
    }
}
