/*
 * Plays the ability result panel's slide-out as a PlayMaker state: OnEnter resets the shared
 * result_ability object and starts the slide-out, handing EndPlaySlideOut over as the completion
 * callback.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
    [ActionCategory("BattleResultAbility")]
    public class BattleResultAbilitySlideOut : FsmStateAction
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
            // The state stays active until the panel calls EndPlaySlideOut back; only then does
            // Finish let the FSM leave.
            result_ability_.PlaySlideOut(EndPlaySlideOut);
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
