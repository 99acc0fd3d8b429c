/*
 * Starts the awakening screen's fade-in on entry and finishes the state once the fade quad is no
 * longer fading.
 */
using UnityEngine;

namespace ellania.Awakening
{
	[HutongGames.PlayMaker.ActionCategory("Party/Awakening")]
	public class AwakeningFadeIn : HutongGames.PlayMaker.FsmStateAction
	{
		private FadeQuad fade_;
			
		public override void OnEnter()
		{
			fade_ = Singleton<AwakeningMain>.instance.awakening_fade;
			fade_.Fadein();
		}
		
		public override void OnUpdate()
		{
			
			if(!fade_.is_fadeing) {
				base.Finish();
			}else {
			}
		}
	}
}
