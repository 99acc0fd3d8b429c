using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
    [ActionCategory("BattleResultFollow")]
    public class BattleResultFollowSlideOut : FsmStateAction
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
            // Resets, then finishes when the slide-out calls back.
            result_follow_.Reset();
            result_follow_.PlaySlideOut(EndPlaySlideOut);
        }


        // =======================================================================
        // Private関数
        // =======================================================================
        private void EndPlaySlideOut()
        {
            Finish();
        }
    }
}
