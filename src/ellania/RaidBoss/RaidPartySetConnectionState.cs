/*
 * Sends the whole party setup to the server: the main party index and, for each of five parties,
 * the leader index followed by six member ids. After sending, it looks up the main party's leader
 * card and, if game data finds it, stores its base_id as the party leader character id. Success
 * only finishes the state.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.RaidBoss {
    /// <summary>
    /// パーティセットコネクション
    /// </summary>
    [ActionCategory("RaidBoss/Party")]
    public class RaidPartySetConnectionState : State.ConnectionLauncherDesableState {
        public override void OnEnter() {
            Map.MapParty                party       = Singleton<RaidBossMain>.instance.party;
            PartyData[]                 party_data  = party.party_data_list;
            // This needs at least five entries in party_data_list and at least six members in each
            // one. Fewer would throw an index error before any request is sent.
            PartySetRequest    request     = PartySetRequest.Create(

                party.main_party_index,

                party_data[ 0 ].leader_index,
                party_data[ 0 ].member[0],
                party_data[ 0 ].member[1],
                party_data[ 0 ].member[2],
                party_data[ 0 ].member[3],
                party_data[ 0 ].member[4],
                party_data[ 0 ].member[5],

                party_data[ 1 ].leader_index,
                party_data[ 1 ].member[0],
                party_data[ 1 ].member[1],
                party_data[ 1 ].member[2],
                party_data[ 1 ].member[3],
                party_data[ 1 ].member[4],
                party_data[ 1 ].member[5],

                party_data[ 2 ].leader_index,
                party_data[ 2 ].member[0],
                party_data[ 2 ].member[1],
                party_data[ 2 ].member[2],
                party_data[ 2 ].member[3],
                party_data[ 2 ].member[4],
                party_data[ 2 ].member[5],

                party_data[ 3 ].leader_index,
                party_data[ 3 ].member[0],
                party_data[ 3 ].member[1],
                party_data[ 3 ].member[2],
                party_data[ 3 ].member[3],
                party_data[ 3 ].member[4],
                party_data[ 3 ].member[5],

                party_data[ 4 ].leader_index,
                party_data[ 4 ].member[0],
                party_data[ 4 ].member[1],
                party_data[ 4 ].member[2],
                party_data[ 4 ].member[3],
                party_data[ 4 ].member[4],
                party_data[ 4 ].member[5]
            );

            _request(request);

            int         index           = party.main_party_index;
            // leader_index picks the leader within member. For example, main party 2 with
            // leader_index 3 gives party_data[2].member[3].
            long        leader_id       = party_data[ index ].member[ party_data[ index ].leader_index ];

            Debug.Log(leader_id);
            
            CardData card_data = GameSystem.instance.game_data.getCard(leader_id);
            // If no card is found, party_leader_character_id_ keeps its previous value.
            if (card_data != null)
            {
                GameSystem.instance.game_data.party_leader_character_id_ = card_data.base_id;
            }
        }

        protected override void _requestSuccess( ServerWebResponse in_response ) {
            Finish();
        }
    }
}
