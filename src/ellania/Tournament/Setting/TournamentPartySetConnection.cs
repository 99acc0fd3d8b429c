/*
 * State that sends the edited tournament party to the server. Input is blocked with the guard
 * collider and the launcher panel is disabled before the request. Success only finishes the state
 * and leaves the guard as it is.
 */
using UnityEngine;
using ellania.State;

namespace ellania.Tournament.Setting
{
    [HutongGames.PlayMaker.ActionCategoryAttribute("Tournament.Setting")]
    public class TournamentPartySetConnection : ConnectionBaseState
    {
        public override void OnEnter()
        {
			// 通信中はガードしておく.
			Singleton<SettingMain>.instance.guard_collider.SetActive(true);
			
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
			
            TournamentPartyData l_party = Singleton<SettingMain>.instance.party_data;
            // Order, member and AI are sent slot by slot for six slots, so each array needs at
            // least six entries.
            TournamentPartySetRequest l_request = TournamentPartySetRequest.Create(
					l_party.leader_index,
					l_party.connect_limit,

					l_party.order[0], l_party.order[1], l_party.order[2], 
					l_party.order[3], l_party.order[4], l_party.order[5],

					l_party.member[0], l_party.member[1], l_party.member[2], 
					l_party.member[3], l_party.member[4], l_party.member[5],

					l_party.ai[0], l_party.ai[1], l_party.ai[2],
					l_party.ai[3], l_party.ai[4], l_party.ai[5]);
			_request(l_request);
        }

        protected override void _requestSuccess(ServerWebResponse in_response)
        {
            base.Finish();
        }
    }
}
