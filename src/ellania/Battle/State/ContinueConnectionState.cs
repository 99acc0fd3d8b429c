/*
 * Sends a continue request to the server, then copies the returned cp count and continue item
 * count into local game data and updates the header's stone display. The request only says whether
 * the player holds any continue item, as 0 or 1. Once local data is updated, the base class's
 * success handling runs.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania.Battle.State
{
    /// <summary>
    /// [PlayMaker] コンティニュー通信状態
    /// </summary>
    [ActionCategory("BattleMain")]
    public class ContinueConnectionState : ConnectionBaseState
    {
        /// <summary>
        /// [PlayMaker] ステート開始時に実行
        /// </summary>
        public override void OnEnter()
        {
            // The item count is sent as a flag: holding 3 items sends 1 and holding none sends 0.
            int continue_item_count = 0;
            if (GameSystem.instance.game_data.continue_item_count_ > 0)
            {
                continue_item_count = 1;
            }
            _request(UserContinueRequest.Create(continue_item_count));
        }

        /// <summary>
        /// コンティニュー通信成功時に実行
        /// </summary>
        protected override void _requestSuccess(ServerWebResponse in_response)
        {
            UserContinueResponse res = in_response as UserContinueResponse;
            GameData game_data = GameSystem.instance.game_data;
            UserData user_data = game_data.user_data;

            // The server's values replace the local ones; nothing is subtracted on the client.
            user_data.cp_num = res.cp_num;
            game_data.continue_item_count_ = res.item_num;
            GameSystem.portal_manager._header_ctrl.SetStone(user_data.cp_num);
            // Base handling runs after local data and the header are updated.
            base._requestSuccess(in_response);
        }
    }
}
