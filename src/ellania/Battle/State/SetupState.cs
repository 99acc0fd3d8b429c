/*
 * Runs the battle scene's setup, hides the initializing object and finishes in the same frame, so
 * the next state starts with the scene already set up.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
    /// <summary>
    /// 戦闘ステート：初期化
    /// </summary>
    [ActionCategory("BattleMain")]
    public class SetupState : FsmStateAction
    {
        //========================================================================================
        // 関数
        //========================================================================================
        /// <summary>
        /// ステート開始時の処理
        /// </summary>
        public override void OnEnter()
        {
            BattleScene scene = BattleScene.instance;

            // 初期化
            scene.Setup();

            // 画面を表示
            scene.SetInitializingObjectActive(false);
			
            // 終了
            Finish();
        }
    }
}
