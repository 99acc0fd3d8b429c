/*
 * Picks the first event of the raid screen from the current scene parameter and sends it from
 * OnUpdate once the fade has stopped. A RaidRestorationData parameter is stored and "Resume" is
 * sent at once, without starting a fade. A CustomRaidBossData that passes _isReliefState selects
 * that boss and leads to "Relief". Otherwise an empty boss list leads to "End" and a non-empty
 * list leads to "FINISHED".
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss")]
	public class RaidInitializationState: FsmStateAction 
	{
		RaidBossMain raid_main_;
		FadeQuad fade_;

		string event_name_ = string.Empty;
		
		public override void OnEnter()
		{
			raid_main_ = Singleton<RaidBossMain>.instance;
			fade_ = raid_main_.raid_fade;

			var paramater = GameSystem.scene_manager.current_scene.parameter_;

			if(paramater == null)
			{
				if(_isRaidBossDataListEmpty())
				{
					event_name_ = "End";
					fade_.Fadein();
					return;
				}else
				{
					event_name_ = "FINISHED";
					fade_.Fadein();
					return;
				}
			}


			if(paramater.GetType() == typeof(RaidRestorationData))
			{
				raid_main_.raid_restoration_data = (RaidRestorationData) paramater;
				Fsm.Event("Resume");
				return;
			}

			if(paramater.GetType() == typeof(CustomRaidBossData))
			{
				var destroy_data = (CustomRaidBossData) paramater;
				if( _isReliefState( destroy_data))
				{
					raid_main_.setSelectRaidBossData(destroy_data.raid_boss_data_);
					event_name_ = "Relief";
					fade_.Fadein();
					return;
				}
			}

			if(_isRaidBossDataListEmpty())
			{
				event_name_ = "End";
				fade_.Fadein();
				return;
			}else
			{
				event_name_ = "FINISHED";
				fade_.Fadein();
				return;
			}
		}

		public override void OnUpdate()
		{
			if(!fade_.is_fadeing)
			{
				Fsm.Event(event_name_);
			}
		}

		bool _isRaidBossDataListEmpty()
		{
			return raid_main_.getRaidBossDataList().Count <= 0;
		}

		/// <summary>
		/// Returns true only when friend_help_flag is not 1, result_ is not 1, and a boss with the
		/// same id is still in the current list. For example, result_ 0, flag 0 and the id still
		/// listed gives true, while the same boss missing from the list gives false.
		/// </summary>
		bool _isReliefState(CustomRaidBossData in_custom_raidboss_data)
		{
			if(in_custom_raidboss_data.raid_boss_data_.friend_help_flag == 1)return false;		

			if(in_custom_raidboss_data.result_ == 1)return false;

			foreach(var raid_boss in raid_main_.getRaidBossDataList())
			{
				if( in_custom_raidboss_data.raid_boss_data_.raid_boss_id != raid_boss.raid_boss_id) continue;
				
				return true;
			}
			return false;

		}
	}
}
