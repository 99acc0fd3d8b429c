/*
 * Runs the idle title screen. It plays the touch-start intro animations and then switches to the
 * loop animations, with the title buttons enabled, leftover tutorial objects destroyed and the
 * back key routed to a "GameEnd" event. OnExit unhooks the key, hides and disables all four
 * animations, disables the buttons and resets the sprite alphas, so the next entry starts from the
 * same visual state.
 */
using UnityEngine;

namespace ellania.Title
{
	[HutongGames.PlayMaker.ActionCategory("Title")]
	public class TitleMainState : HutongGames.PlayMaker.FsmStateAction
	{
		private TitleMain title_main_ = null;

		public override void OnEnter()
		{
			title_main_ = TitleMain.instance;

			title_main_.title_touch_start_in_alpha_animation.renderer.enabled = true;
			title_main_.title_touch_start_white_in_alpha_animation.renderer.enabled = true;
			title_main_.title_touch_start_in_alpha_animation.play();
			title_main_.title_touch_start_white_in_alpha_animation.play();
			
			title_main_.setButtonEnables(true);

			title_main_.android_back_key.back += _back;

			//オンボーディング削除
			Tutorial.TutorialController.destroyTutorialObject();
		}

		public override void OnUpdate()
		{
			// The check requires all four animations to have ended, the loop pair included. The
			// loop pair is therefore started once all four report ended, and again each time they
			// all end.
			if (_isNextAnimation() == true)
			{
				title_main_.title_touch_start_in_alpha_animation.renderer.enabled = false;
				title_main_.title_touch_start_white_in_alpha_animation.renderer.enabled = false;
				title_main_.title_touch_start_roop_alpha_animation.renderer.enabled = true;
				title_main_.title_touch_start_white_roop_alpha_animation.renderer.enabled = true;

				title_main_.title_touch_start_roop_alpha_animation.play();
				title_main_.title_touch_start_white_roop_alpha_animation.play();
			}
		}

		public override void OnExit()
		{
			title_main_.android_back_key.back -= _back;

			title_main_.title_touch_start_in_alpha_animation.renderer.enabled = false;
			title_main_.title_touch_start_white_in_alpha_animation.renderer.enabled = false;
			title_main_.title_touch_start_roop_alpha_animation.renderer.enabled = false;
			title_main_.title_touch_start_white_roop_alpha_animation.renderer.enabled = false;

			title_main_.title_touch_start_in_alpha_animation.enabled = false;
			title_main_.title_touch_start_white_in_alpha_animation.enabled = false;
			title_main_.title_touch_start_roop_alpha_animation.enabled = false;
			title_main_.title_touch_start_white_roop_alpha_animation.enabled = false;
		
			title_main_.setButtonEnables(false);
			title_main_.resetGameStartAlpha();
		}

		private bool _isNextAnimation()
		{
			return title_main_.title_touch_start_in_alpha_animation.isEnd() == true
				&& title_main_.title_touch_start_white_in_alpha_animation.isEnd() == true
				&& title_main_.title_touch_start_roop_alpha_animation.isEnd() == true
				&& title_main_.title_touch_start_white_roop_alpha_animation.isEnd() == true;
		}

		private void _back()
		{
			// The back key does not quit here; it only plays the cancel sound and sends "GameEnd"
			// for the FSM to handle.
			title_main_.playSe("cancel");
			Fsm.Event("GameEnd");
		}
	}
}
