/*
 * Starts the fade-out on entry. Once it ends, it recomputes the awakening button, forcing it off
 * when more than one material window exists, and then finishes.
 */
using UnityEngine;

namespace ellania.Awakening
{
	[HutongGames.PlayMaker.ActionCategory("Party/Awakening")]
	public class AwakeningFadeOut : HutongGames.PlayMaker.FsmStateAction
	{
		private AwakeningMain awakening_main_;
		private FadeQuad fade_;
		
		public override void OnEnter()
		{
			awakening_main_ = Singleton<AwakeningMain>.instance;
			fade_ = awakening_main_.awakening_fade;
			fade_.Fadeout();
		}
		
		public override void OnUpdate()
		{
			
			if(!fade_.is_fading) {
				awakening_main_.awakening_top.setAwakeningButton();
				// This matches AwakeningCharacterListState.OnExit: with more than one material
				// window the button is forced off.
				if(awakening_main_.awakening_top.material_window_group.material_window_list.Count > 1) {
					awakening_main_.awakening_top.awakening_button_controller.noAwakeningMode();
				}else {
					awakening_main_.awakening_top.setAwakeningButton();
				}
				base.Finish();
			}else {
			}
		}
	}
}
