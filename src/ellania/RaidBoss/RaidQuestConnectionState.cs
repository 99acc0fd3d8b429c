/*
 * Requests the raid list with the connection base that disables the launcher, clearing the raid
 * battle flag first. On success it copies the event info, defeat count, support attack switch and
 * next reward count into the shared event data. It also shows the batch count and records the
 * start time. deleteRaidList runs before the new boss data is stored and the list is built from
 * separate List copies, then the banner image is loaded. The base success handler runs last.
 */
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss")]
	public class RaidQuestConnectionState: ConnectionLauncherDesableState 
	{
		public override void OnEnter()
		{
			GameSystem.instance.game_data.raid_battle_flag_ = false; 
			_request( RaidListRequest.Create());
		}
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			var response = in_response as RaidListResponse;
			var raid_boss = Singleton<RaidBossMain>.instance;
			raid_boss.raid_event_data.event_info = response.event_info;
			raid_boss.raid_event_data.defeat_count = response.defeat_count;
			raid_boss.raid_event_data.is_enable_support_attack = response.is_enable_support_attack;
			raid_boss.raid_event_data.next_reward_count = response.next_reward_count;
			raid_boss.raid_icon_ctl.quest_num_text.text = response.event_info.batch_count.ToString();
			raid_boss.start_time = TimeUtility.now();
			raid_boss.deleteRaidList();
			raid_boss.setRaidBossDataList(new List<RaidBossData>(response.raid_boss_list));
			raid_boss.createRaidBossList(new List<RaidBossData>(response.raid_boss_list));
			raid_boss.raid_icon_ctl.load(response.event_info.banner_image_file);
			base._requestSuccess(in_response);
		}

		protected override void _requestFailure(ServerWebResponse in_response)
		{
			base._requestFailure(in_response);
		}
	}
}
