/*
 * Runs start-of-turn hooks for both parties, with true for the party whose turn it is. It plays
 * the turn-change sound if at least one turn-party character can act, then finishes in the same
 * frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
    /// <summary>
    /// 戦闘ステート：ターン開始
    /// </summary>
    [ActionCategory("BattleMain")]
    public class StrongestPlayoff_TurnStartState : FsmStateAction
    {
        /// <summary>
        /// ステート開始時の処理
        /// </summary>
        public override void OnEnter()
        {
            BattleScene scene = BattleScene.instance;
            Party turn_party = scene.turn_party;
            Party opponent_party = turn_party.opponent_party;

            // ターン開始時の処理
            turn_party.OnStartOfTurn(true);
            opponent_party.OnStartOfTurn(false);

            // 行動できるか
            bool can_action = false;
            {
                Character[] characters = turn_party.characters;
                for (int i = 0; i < characters.Length; ++i)
                {
                    if (characters[i].CanAction())
                    {
                        can_action = true;
                        // The search stops at the first character that can act.
                        break;
                    }
                }
            }

            // SE
            if (can_action)
            {
                scene.PlaySe("battle_turnchange");
            }

            // 終了
            Finish();
        }
    }
}
