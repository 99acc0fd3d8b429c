/*
 * On entry, switches to the TrainingProduction scene. It passes the result data that
 * TrainingConnectState filled in from the compose response.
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
		
		// 育成訓練の結果画面へのアクション
        [ActionCategory("Party")]
		public class TrainingNextSceneState : HutongGames.PlayMaker.FsmStateAction
		{
            public override void OnEnter()
            {
                GameSystem.scene_manager.setScene("TrainingProduction", Singleton<TrainingMain>.instance.training_top.training_result_data);
            }
		}
	}
}
