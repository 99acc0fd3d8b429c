/*
 * PlayMaker state actions that drive the intro logos through IntroductionMain's LogoManager. One
 * fades in, one enables the logo for a time, and one fades out. After fading out, the action
 * finishes while logos remain, and after the last one it sets the fade time to 0.5 and fires
 * "END".
 */
using UnityEngine;

namespace ellania.Introduction
{
	[HutongGames.PlayMaker.ActionCategory("Introduction")]
	public class IntroductionFadeInState : HutongGames.PlayMaker.FsmStateAction
	{
		public IntroductionFadeInState() { }

		public override void OnEnter()
		{
			Singleton<IntroductionMain>.instance.logo_manager.fadeIn();
		}

		public override void OnUpdate()
		{
			LogoManager logo_manager = Singleton<IntroductionMain>.instance.logo_manager;
			// Finishes as soon as isFadeEnd returns false or a skip is set.
			if (!logo_manager.isFadeEnd() || logo_manager.isSkip())
				base.Finish();
		}
	}

	[HutongGames.PlayMaker.ActionCategory("Introduction")]
	public class IntroductionFadeOutState : HutongGames.PlayMaker.FsmStateAction
	{
		public IntroductionFadeOutState() { }

		public override void OnEnter()
		{
			Singleton<IntroductionMain>.instance.logo_manager.fadeOut();
		}

		public override void OnUpdate()
		{
			LogoManager logo_manager = Singleton<IntroductionMain>.instance.logo_manager;
			// Keeps waiting while isFadeEnd is true and no skip is set; this is the same test as
			// the fade-in, inverted.
			if (logo_manager.isFadeEnd() && !logo_manager.isSkip())
				return;

			// isItemMax false finishes into the next state; true sets the fade time and leaves
			// through "END".
			if (!logo_manager.isItemMax())
			{
				base.Finish();
			}
			else
			{
				GameSystem.instance.fade.fade_time = 0.5f;
				base.Fsm.Event("END");
			}
		}
	}

	[HutongGames.PlayMaker.ActionCategory("Introduction")]
	public class IntroductionLogoEnableState : HutongGames.PlayMaker.FsmStateAction
	{
		float elapsed_time_;

		public IntroductionLogoEnableState() { }

		public override void OnEnter()
		{
			Singleton<IntroductionMain>.instance.logo_manager.enableLogo();
			// Reset on every entry, so each logo gets its own timer.
			elapsed_time_ = 0.0f;
		}

		public override void OnUpdate()
		{
			// Frame times accumulate; for example, 30 frames at 0.02 s pass 0.6 to isEnableEnd.
			elapsed_time_ += Time.deltaTime;
			if (Singleton<IntroductionMain>.instance.logo_manager.isEnableEnd(elapsed_time_))
				base.Finish();
		}
	}
}
