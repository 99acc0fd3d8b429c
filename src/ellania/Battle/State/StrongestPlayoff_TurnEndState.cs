/*
 * Ends a strongest-playoff turn and picks the next transition. It raises WIN when the opponent
 * party is no longer alive and TIME_LIMIT when the counted turn reaches the rule's limit;
 * otherwise it calls Finish.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
    /// <summary>
    /// 戦闘ステート：ターン終了
    /// </summary>
    [ActionCategory("BattleMain")]
    public class StrongestPlayoff_TurnEndState : FsmStateAction
    {
        /// <summary>
        /// ステート開始時の処理
        /// </summary>
        public override void OnEnter()
        {
            BattleScene scene = BattleScene.instance;
            Party turn_party = scene.turn_party;
            Party opponent_party = turn_party.opponent_party;
			
            // ターン終了時の処理
            turn_party.OnEndOfTurn(true);
            opponent_party.OnEndOfTurn(false);

            // 運擬似乱数出力
            scene.random.DebugOut();
			
            // ターン終了
            if (!scene.turn_party.opponent_party.IsAlive())
            {
                // WIN is raised whichever side won, and scene.win records whether it was the
                // player's party.
                scene.win = turn_party == scene.player_party;
                scene.player_data.turn_++;
                Fsm.Event("WIN");
            }
            else
            {
                // turn_ rises only on every second party turn, and a turn_limit_ of 0 or less
                // never times out. For example, a limit of 2 is reached on the fourth party turn
                // when turn_ starts at 0.
                if (scene.first_party_attacked)
                {
                    scene.player_data.turn_++;
                    if (scene.rule_data.turn_limit_ > 0 && scene.player_data.turn_ >= scene.rule_data.turn_limit_)
                    {
                        scene.time_up = true;
                        Fsm.Event("TIME_LIMIT");
                        return;
                    }
                }
                scene.first_party_attacked = !scene.first_party_attacked;

                // 生きていればターン開始に戻る
                Finish();
            }
        }
    }
}
