/*
 * Moves the back button to point 0 and the raid list to point 2, and hides the title panel. The
 * state finishes once raid_list_move reports isEnd.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss")]
	public class RaidQuestListOutState: FsmStateAction 
	{
		RaidBossMain raid_boss_;
		public override void OnEnter()
		{
			raid_boss_ = Singleton<RaidBossMain>.instance;
			raid_boss_.back_button_move.setPoint(0);
			raid_boss_.raid_list_move.setPoint(2);
			raid_boss_.outTitlePanel();
		}

		public override void OnUpdate()
		{
			if(raid_boss_.raid_list_move.isEnd())
			{
				Finish();
			}
		}

	}
}
