/*
 * Sends the strongest-playoff result to the server through ConnectionBaseState's _request and
 * finishes when the base class reports success. The request carries the tournament battle id from
 * game data, a result code, the player's turn count and a survivor count. The survivor count comes
 * from the player party's PvP result data.
 */
using UnityEngine;
using ellania.State;

namespace ellania.Battle.State
{
    /// <summary>
    /// 戦闘ステート：リザルト通信
    /// </summary>
    [HutongGames.PlayMaker.ActionCategory("BattleMain")]
    public class StrongestPlayoff_ResultConnectionState : ConnectionBaseState
    {
        //========================================================================================
        // 関数
        //========================================================================================
        /// <summary>
        /// ステート開始時の処理
        /// </summary>
        public override void OnEnter()
        {
            BattleScene scene = BattleScene.instance;
            long tournament_battle_id = GameSystem.instance.game_data.tournament_battle_id_;
            // A win and a time-up both send 0; only a loss without time-up sends 1.
            int result = 0;
            if (scene.win)
            {
                // 勝ち
                result = 0;
            }
            else
            {
                if (scene.time_up)
                {
                    // 時間切れ
                    result = 0;
                }
                else
                {
                    // 負け
                    result = 1;
                }
            }

            int survivor = 0;
            Party player_party = scene.player_party;
            PvPResultData pvp_result_data = new PvPResultData();
            // A fresh PvPResultData is filled by the player party, and only its survivor_ value is
            // sent.
            player_party.SetPvPResultData(pvp_result_data);

            survivor = pvp_result_data.survivor_;

            _request(TournamentBattleResultRequest.Create(tournament_battle_id, result, scene.player_data.turn_, survivor, string.Empty));
        }

        /// <summary>
        /// 結果成功時の処理
        /// </summary>
        protected override void _requestSuccess(ServerWebResponse response)
        {
            // 終了
            Finish();
        }
    }
}
