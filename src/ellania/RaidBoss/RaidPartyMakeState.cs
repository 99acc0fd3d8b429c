/*
 * Builds the party field from the main party plus the selected friend. Entry clears the field,
 * marks the current party and starts loading asset bundles for the SD characters needed. Each
 * update waits for AssetBundleManager to report done, then makes the field, sets the leader and
 * applies the event's ban rules before finishing. A load error aborts loading and raises Error.
 */
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Setting;
using ellania.Map;
using ellania.RaidBoss;

namespace ellania.RaidBoss {
    /// <summary>
    /// パーティ作成class.
    /// </summary>
    [ActionCategory("RaidBoss/Party")]
    public class RaidPartyMakeState : FsmStateAction {
        private RaidBossMain raid_boss_;

        public override void OnEnter() {
            raid_boss_  = Singleton<RaidBossMain>.instance;

            PartyButtonGroup    party_button_group  = raid_boss_.party.party_button_group;

            raid_boss_.party.clearField();
            
            party_button_group.setCurrentParty( raid_boss_.party.main_party_index );

            _loadParty(
                raid_boss_.party.party_data_list[ raid_boss_.party.main_party_index ],
                raid_boss_.friend_list.current_friend_data
            );
        }

        public override void OnUpdate() {
            if( AssetBundleManager.IsDone ) {
                MapParty    party   = raid_boss_.party;
				party.makeField(party.party_data_list[party.main_party_index], raid_boss_.friend_list.current_friend_data);

                party.setLeaderIndex( party.party_data_list[ party.main_party_index ].leader_index );

                party.makeBan(
                    raid_boss_.raid_event_data.event_info.limit_type, 
                    raid_boss_.raid_event_data.event_info.limit_select, 
                    party.party_data_list[ party.main_party_index ] 
                );

                Finish();
            }            
        }


        private void _loadParty(PartyData in_party, FriendData in_friend_data) {
            List<int>   sd_chara_id_list    = new List<int>();

            // Member ids of 0 or below are empty slots and are skipped. Each SD character id is
            // listed once, so cards that share an SD id load a single bundle.
            foreach( long card_id in in_party.member ) {
                if( card_id <= 0 ) {
                    continue;
                }

                CardData        card_data   = GameSystem.instance.game_data.getCard(card_id);
                CharacterBase   character   = GameSystem.master_storage.getCharacter(card_data.base_id);

                if( !sd_chara_id_list.Contains(character.sd_chara_id) ) {
                    sd_chara_id_list.Add(character.sd_chara_id);
                }
            }

            //フレンドのidも追加
            int     sd_chara_id = GameSystem.master_storage.getCharacter(in_friend_data.card.base_id).sd_chara_id;

            // The friend's SD character is added as well, unless a party member already uses the
            // same id.
            if( !sd_chara_id_list.Contains(sd_chara_id) ) {
                sd_chara_id_list.Add(sd_chara_id);
            }

            // refreshAssetBundle receives the same id list before loading starts, and
            // loadCharaError is the error callback.
            raid_boss_.character_asset_bundle_controller.refreshAssetBundle(sd_chara_id_list);
            raid_boss_.character_asset_bundle_controller.loadAssetBundles(sd_chara_id_list, null, loadCharaError);

            // The party takes the controller's asset_bundles reference straight away, before
            // loading has finished.
            raid_boss_.party.asset_bundles	= raid_boss_.character_asset_bundle_controller.asset_bundles;
        }

        /// <summary>
        /// Aborts all loading and refreshes the settings screen's asset bundle controller with an
        /// empty id list before raising Error.
        /// </summary>
        private void loadCharaError() {
			Debug.Log("loadCharaError");

			AssetBundleManager.Abort();

			List<int> idList = new List<int>();

			Singleton<SettingMain>.instance.assetbundle_controller.refreshAssetBundle(idList);

            Fsm.Event("Error");
		}

    } // class RaidPartyMakeState : FsmStateAction

}
