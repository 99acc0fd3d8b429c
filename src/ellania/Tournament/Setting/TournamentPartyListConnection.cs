/*
 * State that requests the party list and, on success, replaces the game data's card list and party
 * list before finishing.
 */
using UnityEngine;
using ellania.State;

namespace ellania.Tournament.Setting
{
    [HutongGames.PlayMaker.ActionCategoryAttribute("Tournament.Setting")]
    public class TournamentPartyListConnection : ConnectionLauncherDesableState
    {
        public override void OnEnter()
        {
            _request(PartyListRequest.Create());
        }

        protected override void _requestSuccess(ServerWebResponse in_response)
        {
            PartyListResponse response = in_response as PartyListResponse;

			GameSystem.instance.game_data.card_list_ = response.card_list;
			
			GameSystem.instance.game_data.party_ = response.party_list;

            base.Finish();
        }
    }
}
