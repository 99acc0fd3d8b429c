/*
 * Reads the current scene parameter. A null value, or a value that is not a CustomRaidBossData,
 * gives "NoReward" straight away. On the reward path the boss data goes into
 * reward_raid_boss_data, whose id RaidRewardConnectionState sends.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.RaidBoss
{
	/// <summary>
	/// Sends "Reward" only for a won battle (result_ 1) whose boss hp is 0 or less, and "NoReward"
	/// otherwise.
	/// </summary>
	[ActionCategory("RaidBoss")]
	public class RaidRewardCheckState: FsmStateAction 
	{
		
		public override void OnEnter()
		{
			var raid_boss = Singleton<RaidBossMain>.instance;
			var custom_boss = GameSystem.scene_manager.getParameter();

			CustomRaidBossData destroy_boss = new CustomRaidBossData();

			if(custom_boss == null )
			{
				Fsm.Event("NoReward");
				return;
			}

			if( custom_boss.GetType() != typeof(CustomRaidBossData) )
			{
				Fsm.Event("NoReward");
				return;
			}
			
			destroy_boss = (CustomRaidBossData) custom_boss;
			if(destroy_boss.result_ == 1)
			{
				// For example, result_ 1 with hp 0 or -5 gives "Reward", while hp 1 gives
				// "NoReward".
				if(destroy_boss.raid_boss_data_.raid_boss_hp <= 0)
				{
						raid_boss.reward_raid_boss_data = destroy_boss.raid_boss_data_;
						Fsm.Event("Reward");
				}else
				{
					Fsm.Event("NoReward");
				}
			}else
			{
				Fsm.Event("NoReward");
			}
		}
	}
}
