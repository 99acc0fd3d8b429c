/*
 * Fetches the party list from the server on entry. On success it fills the shared MapParty with
 * the main party index, all party data and the cost ceiling, sets the raid item for the selected
 * raid boss, and replaces the game data's card list with the one in the response.
 * base._requestSuccess runs after all of this, so the next state sees the new data.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.RaidBoss {
    [ActionCategory("RaidBoss/Party")]
    public class RaidPartyConnectionState : State.ConnectionLauncherDesableState {
        private RaidBossMain    raid_boss_;

        private ellania.Map.MapParty party_;

        public override void OnEnter() {
            raid_boss_      = Singleton<RaidBossMain>.instance;
            party_          = raid_boss_.party;

            _request(PartyListRequest.Create());
        }

        // 行動成功時.
        protected override void _requestSuccess( ServerWebResponse in_response ) {
            if( in_response == null ) {
                Debug.LogError("***** PartyListRequest is null *****");
            }

            PartyListResponse   response= in_response as PartyListResponse;

            party_.main_party_index             = response.main_party;
            party_.party_data_list              = response.party_list;

            party_.max_party_cost               = response.cost_max;

            raid_boss_.setPartyRaidItem( raid_boss_.getSelectRaidBossData() );

            GameSystem.instance.game_data.card_list_    = response.card_list;

            base._requestSuccess( in_response );
        }

        // 行動失敗時.
        protected override void _requestFailure( ServerWebResponse in_response ) {
            base._requestFailure(in_response);
        }
    } // class RaidPartyConnectionState

}
