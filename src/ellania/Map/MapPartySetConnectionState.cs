/*
 * Sends the map's parties back to the server and updates the recorded party leader character.
 * OnEnter reads the main party index and the party array from MapMain's MapParty, which
 * MapPartyConnectionState fills. It flattens them into one set request and issues it. It then
 * looks up the main party's leader card and, if one is found, stores that card's base id as the
 * party leader character. Success and failure just defer to the base state.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Map
{
    [ActionCategory("Map")]
    public class MapPartySetConnectionState : ellania.State.ConnectionLauncherDesableState
    {
        public override void OnEnter()
        {
            int party_index = Singleton<MapMain>.instance.map_party.main_party_index;
            PartyData[] party_data_list = Singleton<MapMain>.instance.map_party.party_data_list;

            // The request takes the main party index, then for each party 0 to 4 in order its
            // leader index followed by member ids 0 to 5. party_data_list must hold at least five
            // parties, each with at least six members, or the indexing throws before anything is
            // sent.
            PartySetRequest request = PartySetRequest.Create(party_index,
                party_data_list [0].leader_index,
                party_data_list [0].member [0],
                party_data_list [0].member [1],
                party_data_list [0].member [2],
                party_data_list [0].member [3],
                party_data_list [0].member [4],
                party_data_list [0].member [5],
                party_data_list [1].leader_index,
                party_data_list [1].member [0],
                party_data_list [1].member [1],
                party_data_list [1].member [2],
                party_data_list [1].member [3],
                party_data_list [1].member [4],
                party_data_list [1].member [5],
                party_data_list [2].leader_index,
                party_data_list [2].member [0],
                party_data_list [2].member [1],
                party_data_list [2].member [2],
                party_data_list [2].member [3],
                party_data_list [2].member [4],
                party_data_list [2].member [5],
                party_data_list [3].leader_index,
                party_data_list [3].member [0],
                party_data_list [3].member [1],
                party_data_list [3].member [2],
                party_data_list [3].member [3],
                party_data_list [3].member [4],
                party_data_list [3].member [5],
                party_data_list [4].leader_index,
                party_data_list [4].member [0],
                party_data_list [4].member [1],
                party_data_list [4].member [2],
                party_data_list [4].member [3],
                party_data_list [4].member [4],
                party_data_list [4].member [5]);

            _request(request);

            // The leader is member[leader_index] of the main party, so both indexes must be in
            // range. This runs right after the request is issued rather than in _requestSuccess,
            // so the leader id changes even if the request later fails. If no card is found, the
            // leader id is left unchanged.
            long pc_id = party_data_list [party_index].member [party_data_list [party_index].leader_index];
            CardData pc_card = GameSystem.instance.game_data.getCard (pc_id);
            if (pc_card != null) {
                GameSystem.instance.game_data.party_leader_character_id_ = pc_card.base_id;
            }
        }

        protected override void _requestSuccess(ServerWebResponse in_response)
        {
			base._requestSuccess (in_response);
        }
        
        protected override void _requestFailure(ServerWebResponse in_response)
        {
			base._requestFailure (in_response);
        }
    }
}
