/*
 * Hides the item result panel as a PlayMaker state. It resets the shared result_item object,
 * deactivates its GameObject and finishes at once, without waiting on any animation or player
 * input.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
    [ActionCategory("BattleResultItem")]
    public class BattleResultItemEnd : FsmStateAction
    {
        // =======================================================================
        // 変数の宣言
        // =======================================================================
        private BattleResultBase result_item_;


        // =======================================================================
        // Public関数
        // =======================================================================
        public override void OnEnter()
        {
            result_item_ = BattleScene.instance.battle_result.result_item;
            result_item_.Reset();
            result_item_.gameObject.SetActive(false);
            Finish();
        }
    }
}
