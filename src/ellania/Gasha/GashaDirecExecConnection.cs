/*
 * PlayMaker connection state that runs one more draw of the current pack. On entry it saves the
 * previous win rate and sends an exec request for the pack id. On success it stores the new
 * response, appends its card to the shared list, updates the user's stone count and the header,
 * and finishes.
 */
namespace ellania.Gasha
{
    [HutongGames.PlayMaker.ActionCategory ("Gasha")]
    public class GashaDirecExecConnection : ellania.State.ConnectionBaseState {
        public GashaDirecExecConnection() {
        }

        public override void OnEnter() {
            // Saved before the request, because the response replaces gasha_exec_response_. This
            // lets the win rate text count up from the old value to the new one.
            Singleton<AnimGashaDirection>.instance.prev_win_rate = Singleton<AnimGashaDirection>.instance.result_data.gasha_exec_response_.battle_gacha_result.win_rate;
            int gacha_id = Singleton<AnimGashaDirection>.instance.result_data.gasha_pack_.id;
            _request(GachaExecRequest.Create(gacha_id, 1, 0));
        }

        protected override void _requestSuccess(ServerWebResponse in_response) {
            GachaExecResponse res = in_response as GachaExecResponse;
            
            Singleton<AnimGashaDirection>.instance.result_data.gasha_exec_response_ = res;
            // Only the first card of each response is appended, so card_list grows by one per
            // successful request.
            Singleton<AnimGashaDirection>.instance.card_list.Add(res.card_list[0]);

            UserData user_data = GameSystem.instance.game_data.user_data;
            user_data.cp_num = res.cp_num;
            
            ellania.Portal.HeaderController header = GameSystem.portal_manager._header_ctrl;
            header.SetStone(user_data.cp_num);

            Finish();
        }
    }
}
