/*
 * Starts the follow result panel as a PlayMaker state action. The shared result_follow object is
 * activated first and initialised second, and the action finishes at once without waiting on any
 * animation or player input.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
    [ActionCategory("BattleResultFollow")]
    public class BattleResultFollowInit : FsmStateAction
    {
        // =======================================================================
        // 変数の宣言
        // =======================================================================
        private BattleResultBase result_follow_;


        // =======================================================================
        // Public関数
        // =======================================================================
        public override void OnEnter()
        {
            result_follow_ = BattleScene.instance.battle_result.result_follow;
            result_follow_.gameObject.SetActive(true);
            result_follow_.Init();

            Finish();
        }
    }
}
