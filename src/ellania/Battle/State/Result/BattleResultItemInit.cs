/*
 * Starts the item result panel as a PlayMaker state action. The shared result_item object is
 * activated first and initialised second, and the action finishes in the same frame without
 * waiting.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
    [ActionCategory("BattleResultItem")]
    public class BattleResultItemInit : FsmStateAction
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
            result_item_.gameObject.SetActive(true);
            result_item_.Init();

            Finish();
        }
    }
}
