/*
 * Sends a follow request for the friend listed in the battle result and records the outcome. The
 * user id comes from the raid or quest response, depending on rule_data.raid_, and is passed to
 * _request. The overridden handlers below then run on success or failure.
 */
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania.Battle.State.Result
{
    [ActionCategory("BattleResultFollow")]
    public class BattleResultFollowRequest : ConnectionBaseState
    {
        // =======================================================================
        // Public関数
        // =======================================================================
        public override void OnEnter()
        {
            int user_id = 0;
            if (BattleScene.instance.rule_data.raid_ == true)
            {
                RaidResultResponse l_response_data = BattleScene.instance.battle_result.raid_response_data;
                user_id = l_response_data.friend.user_id;
            }
            else
            { 
                QuestResultResponse l_response_data = BattleScene.instance.battle_result.response_data;
                user_id = l_response_data.friend.user_id;
            }
            _request(FollowRequest.Create(user_id));
        }


        // =======================================================================
        // Private関数
        // =======================================================================
        protected override void _requestSuccess(ServerWebResponse in_response)
        {
            // フォロー成功（フォロー数・フォロワー数を更新します）
            FollowResponse l_tmp_response = in_response as FollowResponse;

            UserData l_user = GameSystem.instance.game_data.user_data;
            // Both counts are copied onto the shared user data before the base handler runs, so
            // whatever follows sees the server's totals.
            l_user.follow_num = l_tmp_response.follow_num;
            l_user.follower_num = l_tmp_response.follower_num;

            base._requestSuccess( in_response );
        }

        protected override void _requestFailure(ServerWebResponse in_response)
        {
            // The code is stored before the base handler runs so that BattleResultFollowError can
            // compare it against ERR_FRIEND_OVER_REQUEST_CNT.
            BattleScene.instance.battle_result.error_res_code = in_response.res_code;
            base._requestFailure(in_response);
        }
    }
}
