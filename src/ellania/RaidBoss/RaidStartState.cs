/*
 * Starts a fade-out with argument 1 and enables the launcher panel and the window hit mask. The
 * state finishes on the first update in which the fade no longer reports is_fadeing.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss")]
	public class RaidStartState: FsmStateAction 
	{
		FadeQuad fade_;
		public override void OnEnter()
		{
			var raid_boss = Singleton<RaidBossMain>.instance;
			fade_ = raid_boss.raid_fade;
			fade_.Fadeout(1);
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
			raid_boss.setEnableWindowHitMask(true);
		}

		public override void OnUpdate()
		{
			if(!fade_.is_fadeing)
			{
				Finish();
			}
		}
	}
}
