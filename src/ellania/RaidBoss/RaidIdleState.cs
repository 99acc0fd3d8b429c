/*
 * Lays out the raid top screen in its idle state. It rebuilds the boss list from the stored data
 * and moves the banner, info window, list, back button and limit list to point 1. The support
 * attack button is shown only when is_enable_support_attack is above 0, and the reward and defeat
 * counts are filled in. The back button and the Android back key both raise "Back" through
 * _pushBack, and OnExit removes both subscriptions.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss")]
	public class RaidIdleState: FsmStateAction 
	{
		RaidBossMain raid_boss_;
		public override void OnEnter()
		{
			raid_boss_ = Singleton<RaidBossMain>.instance;

			var time_recover = GameSystem.instance.game_data.user_data.time_recover[RaidBossMain.RECOVER_SPIRIT];
			// The recovery time is set only while spirit is below its max. diff is the number of
			// seconds from now until recover_date_, so a date 90 seconds ahead gives 90 and a past
			// date gives a negative number.
			if( time_recover.val < time_recover.max ){
				var now = System.DateTime.Now;
				var now_rec = GameSystem.instance.game_data.recover_date_;
				int diff = (int)now_rec.Subtract(now).TotalSeconds;
				raid_boss_.raid_icon_ctl.setRecoveryTime(diff);
			}
			raid_boss_.relief.SetActive(false);

			raid_boss_.raid_baner_move.setPoint(1);

			raid_boss_.raid_info_window.info_move.setPoint(1);

			raid_boss_.createRaidBossList( raid_boss_.getRaidBossDataList() );
			
			raid_boss_.raid_list_move.setPoint(1);


			raid_boss_.inTitlePanel("raid_title_top");


			raid_boss_.back_button_move.setPoint(1);

			raid_boss_.raid_boss_list.setActiveUiItemList(true);

			if(raid_boss_.raid_event_data.is_enable_support_attack>0)
			{
				raid_boss_.pursuit_button_contrller.pursuit_button_move.setPoint(1);
			}else
			{
				raid_boss_.pursuit_button_contrller.pursuit_button_move.setPoint(0);
			}

			
			raid_boss_.discoveryDestoryInfomation(raid_boss_.raid_event_data.next_reward_count, raid_boss_.raid_event_data.defeat_count);

			raid_boss_.back_button.OnClick += _pushBack;
			raid_boss_.android_back_key.back += _pushBack;
			raid_boss_.setEnableWindowHitMask(false);

			var e = raid_boss_.raid_event_data.event_info;
			raid_boss_.setRaidBossLimit(e.limit_type, e.limit_select, e.limit_list);
			raid_boss_.raid_limit_list_move.setPoint(1);
		}

		public override void OnExit()
		{
			raid_boss_.android_back_key.back -= _pushBack;
			raid_boss_.back_button.OnClick -= _pushBack;
		}

		void _pushBack()
		{
			raid_boss_.setEnableWindowHitMask(true);
			raid_boss_.playSe("cancel");
			Fsm.Event("Back");
		}
	}
}
