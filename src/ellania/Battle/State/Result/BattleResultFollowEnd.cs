/*
 * Hides the follow result panel as a PlayMaker state. It resets the shared result_follow object,
 * deactivates its GameObject and finishes at once, so the FSM leaves in the same frame without
 * waiting on any animation.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
    [ActionCategory("BattleResultFollow")]
    public class BattleResultFollowEnd : FsmStateAction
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
            result_follow_.Reset();
            result_follow_.gameObject.SetActive(false);
            Finish();
        }
    }
}
