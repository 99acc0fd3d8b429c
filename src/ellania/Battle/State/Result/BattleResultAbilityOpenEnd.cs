/*
 * Runs the closing step of the ability-open banner as a PlayMaker state: OnEnter passes
 * EndCallback to the shared result_ability_open object's End method and returns without finishing.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
    [ActionCategory("BattleResultAbilityOpen")]
    public class BattleResultAbilityOpenEnd : FsmStateAction
    {
        // =======================================================================
        // 変数の宣言
        // =======================================================================
        private BattleAbilityOpenResult result_ability_open_;


        // =======================================================================
        // Public関数
        // =======================================================================
        public override void OnEnter()
        {
            result_ability_open_ = BattleScene.instance.battle_result.result_ability_open;
            // Finish is deferred to EndCallback, so the FSM waits in this state for as long as End
            // takes to call back.
            result_ability_open_.End(EndCallback);
        }


        // =======================================================================
        // Private関数
        // =======================================================================
        private void EndCallback()
        {
            Finish();
        }
    }
}
