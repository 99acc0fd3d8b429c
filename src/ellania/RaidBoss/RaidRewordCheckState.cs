using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.RaidBoss
{
	/// <summary>
	/// Same decision as RaidRewardCheckState: a win with hp above 0 falls back to "NoReward", so
	/// exactly one event is always sent.
	/// </summary>
	[ActionCategory("RaidBoss")]
	public class RaidRewordCheckState: FsmStateAction 
	{
		string event_name_ = "";
		public override void OnEnter()
		{
			var raid_boss = Singleton<RaidBossMain>.instance;	
			var custom_boss = GameSystem.scene_manager.getParameter();
			CustomRaidBossData destroy_boss = new CustomRaidBossData();
			event_name_ = "NoReward";

			if(custom_boss != null )
			{
				if( custom_boss.GetType() == typeof(CustomRaidBossData) )
				{
					destroy_boss = (CustomRaidBossData) custom_boss;
					if(destroy_boss.result_ == 1)
					{
						if(destroy_boss.raid_boss_data_.raid_boss_hp <= 0)
						{
							raid_boss.reward_raid_boss_data = destroy_boss.raid_boss_data_;
							event_name_ = "Reward";
						}
					}else
					{
						event_name_ = "NoReward";
					}
				}
				
			}else
			{
				event_name_ = "NoReward";
			}
			Fsm.Event(event_name_);
		}
	}
}
