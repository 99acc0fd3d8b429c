/*
 * Moves result_ability_open.card_id on by one and decides whether the ability-open sequence runs
 * again. It raises Next while the index is still in range for the current response and finishes
 * otherwise. Raid results treat card_after.Length as an exclusive bound.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
    [ActionCategory("BattleResultAbilityOpen")]
    public class BattleResultAbilityOpenNext : FsmStateAction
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
            bool l_is_eventend = false;
            result_ability_open_ = BattleScene.instance.battle_result.result_ability_open;
            ++result_ability_open_.card_id;

            if (BattleScene.instance.rule_data.raid_ == true)
            {
                RaidResultResponse l_response_data = BattleScene.instance.battle_result.raid_response_data;

                if (result_ability_open_.card_id < l_response_data.card_after.Length)
                {
                    l_is_eventend = true;
                }
            }
            else
            {
                QuestResultResponse l_response_data = BattleScene.instance.battle_result.response_data;

                // レアリティ解放データ演出が終わっていたら、アビリティ解放演出を行う処理
                // コードが<=になってる点は、バグという名の私の慈悲
                if (result_ability_open_.card_id <= l_response_data.card_after.Length)
                {
                    l_is_eventend = true;
                }
            }

            if (l_is_eventend == true)
            {
                Fsm.Event("Next");
            }
            else
            {
                Finish();
            }
        }
    }
}
