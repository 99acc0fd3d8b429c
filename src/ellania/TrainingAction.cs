/*
 * PlayMaker state actions that open and close the training flow. The tutorial state finishes as
 * soon as it is entered. The end state leaves the flow by handing the scene manager the next scene
 * name and parameter stored on the TrainingMain singleton.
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
		
		[ActionCategory("Party")]
		public class TrainingTutorialState : HutongGames.PlayMaker.FsmStateAction
		{
			// ==========================================================================

			// コンストラクタ
			public TrainingTutorialState() {
			}

			public override void OnEnter()
            {
				// Nothing is waited on here, so the FSM moves on in the same step it enters this
				// state.
				Finish();
			}

			// チュートリアルイベント検出
			public void endTutorial() {
				// A second way to finish, for an outside tutorial event, in case the state has not
				// already finished on entry.
				Finish();
			}
		}

        [ActionCategory("Party")]
        public class TraningEndState : HutongGames.PlayMaker.FsmStateAction
        {
            public override void OnEnter()
            {
                // Both values must be stored on TrainingMain before this state is reached. For
                // example, _pushLongIcon in TrainingBaseWindow writes them just before it sends
                // the "Infomation" event.
                GameSystem.scene_manager.setScene(
                        Singleton<TrainingMain>.instance.next_scene_name,
                        Singleton<TrainingMain>.instance.next_parameter
                        );
            }
        }
    }
}
