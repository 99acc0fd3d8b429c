/*
 * Sends the raid entry request for the selected boss, with the launcher panel disabled. The
 * request carries the chosen spirit count, the current friend as helper and the main party index.
 * On success it sets the raid battle flag and stores the response's battle information and support
 * attack list in game data. It then lowers the locally held spirit value, stops the music and
 * switches to the Battle scene with a CustomRaidBossData holding the selected boss. On failure it
 * clears the restoration data and sets the next scene to "RaidBoss" before the base failure
 * handling runs.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss")]
	public class RaidEntryState: ellania.State.ConnectionBaseState 
	{
		RaidBossMain raid_boss_;
		public override void OnEnter()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);

			raid_boss_ = Singleton<RaidBossMain>.instance;
			long raid_boss_id = raid_boss_.getSelectRaidBossData().raid_boss_id;
			int helper_user_id = raid_boss_.friend_list.current_friend_data.user_id;
			int spirit_num = raid_boss_.select_spirit_num;

			int main_party_index = raid_boss_.party.main_party_index;
			_request(RaidEntryRequest.Create(raid_boss_id, spirit_num, helper_user_id,main_party_index));
		}
		
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			var response = in_response as RaidEntryResponse;
			if(response == null)
			{
				Debug.LogError("***** RaidEntryResponse is null *****");
			}
			var game_system = GameSystem.instance;
			var scene_manager = GameSystem.scene_manager;

			game_system.game_data.raid_battle_flag_ = true; 		

			scene_manager.setNextScene("RaidBoss", null);
			game_system.game_data.battle_infomation_ = response.battle_information;
			game_system.game_data.raid_pursuit_ = response.support_attack_list;
			var raid_battle_data = new CustomRaidBossData();
			raid_battle_data.raid_boss_data_ = Singleton<RaidBossMain>.instance.getSelectRaidBossData();

			// The spirit entry is read, its val is lowered by the selected count, and the entry is
			// assigned back. For example, val 5 with 3 spirits selected shows and stores 2, with
			// max and recover seconds unchanged.
			var time_restore_ = game_system.game_data.user_data.time_recover[RaidBossMain.RECOVER_SPIRIT];
			var news_val = time_restore_.val-Singleton<RaidBossMain>.instance.select_spirit_num;
			var new_max=time_restore_.max;
			var new_recover_sec = time_restore_.time_recover_sec;
			GameSystem.portal_manager._header_ctrl.SetSpirit(news_val,new_max,new_recover_sec);
			time_restore_.val = news_val;	
			game_system.game_data.user_data.time_recover[RaidBossMain.RECOVER_SPIRIT] = time_restore_;			
			game_system.audio_system.StopBgm();    
			scene_manager.setScene("Battle",raid_battle_data);
		}

		protected override void _requestFailure(ServerWebResponse in_response)
		{
            GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
            raid_boss_.raid_restoration_data = null;
            raid_boss_.next_scene_name = "RaidBoss";
            base._requestFailure(in_response);
        }
	}
}
