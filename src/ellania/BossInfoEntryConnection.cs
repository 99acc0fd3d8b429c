/*
 * Sends a quest entry request built from the selected quest, the chosen friend and the party's
 * main index. It stores the returned battle information, revive item count, CP and recovery timers
 * in the game data. It also marks the boss cache as in battle with the current quest id, so code
 * that later reads boss_cache_data_.battle sees a battle in progress. AP is pushed both to the
 * header display and to user data.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.State;

//---------------------------------
//! @breaf ボスシステムメインフロー
//---------------------------------

namespace ellania{
namespace Boss {
	[ActionCategory( "Boss" )]
	public class BossInfoEntryConnection : ConnectionBaseState {
		public override void OnEnter()
		{
			_request(QuestEntryRequest.Create(
				Singleton<BossInfoMain>.instance.select_quest_data.quest_id,
				Singleton<BossInfoMain>.instance.select_quest_data.type,
				Singleton<BossInfoMain>.instance.friend_list.current_friend_data.user_id, 
				Singleton<BossInfoMain>.instance.party_menu.map_party.main_party_index
            ));
		}


		protected override void _requestSuccess( ServerWebResponse in_response )
		{
			QuestEntryResponse res = in_response as QuestEntryResponse;
			GameSystem.instance.game_data.battle_infomation_ = res.battle_information;
			GameSystem.instance.game_data.continue_item_count_ = res.revive_item_num;
			GameSystem.instance.game_data.user_data.cp_num = res.cp_num;

                        // 最終挑戦中のデータ
                        //---------------------
                        GameSystem.instance.game_data.boss_cache_data_.battle = true;
                        GameSystem.instance.game_data.boss_cache_data_.quest_id = Singleton<BossInfoMain>.instance.current_quest_id;
			// Only slot 2 of time_recover is copied here. Slot 0 goes through _setAP, and other
			// slots are left as they were.
			GameSystem.instance.game_data.user_data.time_recover[2] = res.time_recover[2];
                        // ----------------------

                        _setAP(res.time_recover[0]);

			// Base success handling runs only after all game data above has been written.
			base._requestSuccess(in_response);
		}

		protected override void _requestFailure( ServerWebResponse in_response )
		{
			base._requestFailure(in_response);
		}

		/// <summary>
		/// Keeps the header display and time_recover[0] in step, both taken from one
		/// TimeRecoverData.
		/// </summary>
		void _setAP(TimeRecoverData in_time_recover_data)
		{
			// ヘッダー表示
			GameSystem.portal_manager._header_ctrl.SetAP( in_time_recover_data.val,
			                                              in_time_recover_data.max,
			                                              in_time_recover_data.time_recover_sec);

			// 更新処理用
			GameSystem.instance.game_data.user_data.time_recover[0] = in_time_recover_data;
		}
	}
}
}
