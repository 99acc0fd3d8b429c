/*
 * Starts the raid fade-in on entry and finishes on the first update in which the fade no longer
 * reports is_fadeing.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.RaidBoss
{
	[ActionCategory("RaidBoss")]
	public class RaidFadeInState: FsmStateAction 
	{
		FadeQuad fade_;
		public override void OnEnter()
		{
			fade_ = Singleton<RaidBossMain>.instance.raid_fade;
			fade_.Fadein();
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
