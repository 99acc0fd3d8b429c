/*
 * Hides the ability result panel as a PlayMaker state. It fetches the shared result_ability object
 * from the battle scene, resets it, deactivates its GameObject and finishes at once, so the FSM
 * leaves in the same frame without waiting on any animation.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.Result.State
{
    [ActionCategory("BattleResultAbility")]
    public class BattleResultAbilityEnd : FsmStateAction
    {
        // =======================================================================
        // 変数の宣言
        // =======================================================================
        private BattleResultBase result_ability_;


        // =======================================================================
        // Public関数
        // =======================================================================
        public override void OnEnter()
        {
            result_ability_ = BattleScene.instance.battle_result.result_ability;
            result_ability_.Reset();
            result_ability_.gameObject.SetActive(false);
            Finish();
        }
    }
}
