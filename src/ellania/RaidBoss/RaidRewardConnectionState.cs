/*
 * Requests the reward for the boss stored in reward_raid_boss_data. On success the response fields
 * are copied into a new RaidRewardData, which is stored on the shared main object and passed with
 * the boss to setRaidResult before the base success handler runs. RaidPresntInState later reads
 * is_get_owner_defeat_reward and defeat_count from this data. Failure is handled entirely by the
 * base class.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss")]
	public class RaidRewardConnectionState: ConnectionLauncherDesableState 
	{
		public override void OnEnter()
		{
			long raid_boss_id = Singleton<RaidBossMain>.instance.reward_raid_boss_data.raid_boss_id;
			_request(RaidGetRewardRequest.Create(raid_boss_id));
		}
		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			var response = in_response as RaidGetRewardResponse;
			var reward_data = new RaidRewardData();
			reward_data.owner_reward_coin_event_num = response.owner_reward_coin_event_num;
			reward_data.entry_reward_coin_event_num = response.entry_reward_coin_event_num;
			reward_data.total_coin_event_num = response.total_coin_event_num;
			reward_data.helper_list = response.helper_list;
			reward_data.defeat_count = response.defeat_count;
			reward_data.is_get_owner_defeat_reward = response.is_get_owner_defeat_reward;
			reward_data.is_get_helper_defeat_reward = response.is_get_helper_defeat_reward;
			
			var raid_boss = Singleton<RaidBossMain>.instance;
			raid_boss.raid_reward_data = reward_data;
			raid_boss.setRaidResult(raid_boss.reward_raid_boss_data,reward_data);

			base._requestSuccess(in_response);
		}
		protected override void _requestFailure(ServerWebResponse in_response)
		{
			base._requestFailure(in_response);
		}
	}
}
