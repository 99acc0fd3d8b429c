/*
 * Starts the ability result panel as a PlayMaker state action. The shared result_ability object is
 * activated first and initialised second, and the action finishes at once, so this state never
 * waits on any animation or player input.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.Result.State
{
    [ActionCategory("BattleResultAbility")]
    public class BattleResultAbilityInit : FsmStateAction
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
            result_ability_.gameObject.SetActive(true);
            result_ability_.Init();

            Finish();
        }
    }
}
