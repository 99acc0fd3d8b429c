/*
 * Waits for a touch on the ability result panel as a PlayMaker state: OnEnter resets the shared
 * result_ability object and starts its touch wait with EndPlayTouchWait as the callback.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
    [ActionCategory("BattleResultAbility")]
    public class BattleResultAbilityWait : FsmStateAction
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
            // The state remains active until the panel reports the touch through EndPlayTouchWait,
            // which then calls Finish.
            result_ability_.PlayTouchWait(EndPlayTouchWait);
        }


        // =======================================================================
        // Private関数
        // =======================================================================
        private void EndPlayTouchWait()
        {
            Finish();
        }
    }
}
