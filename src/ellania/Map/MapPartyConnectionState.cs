/*
 * Loads the player's parties from the server into the map's party panel. On entry it hides the
 * launcher panel, caches MapMain and its MapParty, and requests the party list. On success it
 * stores the main party index, the party array and the cost cap on MapParty, and replaces the game
 * data's card list with the response's.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Map
{
    [ActionCategory("Map")]
    public class MapPartyConnectionState : ellania.State.ConnectionBaseState
    {
        private MapParty map_party_;
        private MapMain map_main_;

        public override void OnEnter()
        {
            GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
            map_main_ = Singleton<MapMain>.instance;
            map_party_ = map_main_.map_party;

            _request(PartyListRequest.Create());
        }

        protected override void _requestSuccess(ServerWebResponse in_response)
        {
            PartyListResponse response = in_response as PartyListResponse;

            map_party_.main_party_index = response.main_party;
            map_party_.party_data_list = response.party_list;
            map_party_.max_party_cost = response.cost_max;

            GameSystem.instance.game_data.card_list_ = response.card_list;

            // Base handling runs only after the party data is stored, so whatever follows this
            // state sees the new values.
            base._requestSuccess(in_response);
        }
        
        protected override void _requestFailure(ServerWebResponse in_response)
        {
            base._requestFailure(in_response);

        }
    }
}
