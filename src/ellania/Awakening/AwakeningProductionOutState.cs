/*
 * Reverses the production controller and slides the back button and title to point 0, then
 * finishes once the production controller reports it has ended.
 */
using UnityEngine;

namespace ellania.Awakening
{
	[HutongGames.PlayMaker.ActionCategory("Party/Awakening")]
	public class AwakeningProductionOutState : HutongGames.PlayMaker.FsmStateAction
	{
		private AwakeningMain awakening_main_;
		
		public override void OnEnter()
		{
			awakening_main_ = Singleton<AwakeningMain>.instance;
			
			awakening_main_.production_ctl.reverse();
			
			awakening_main_.back_button_animation.setPoint(0);
			awakening_main_.title_move.setPoint(0);
		}
		
		public override void OnUpdate()
		{
			if(awakening_main_.production_ctl.isEnd()) {
				base.Finish();
			}else {
			}
		}
	}
}
