/*
 * Runs the closing tutorial event as a two-page message sequence advanced by taps on the hit mask.
 * init turns the mask on without its fade and enters step 0. Each tap handled by _pushTarget
 * closes the window, advances step_ and lets _setStep open the next page. The tap on the second
 * page sets end_, which end_trigger reports. final then gives the home screen its back key,
 * reports the tutorial-clear achievement when the social platform is available and authenticated,
 * and sends a tutorial clear analytics event.
 */
using UnityEngine;
using System.Collections.Generic;
using ellania.Battle;
using ellania.Portal;

namespace ellania.Tutorial {
public class TutorialEnd : TutorialEvent {

	private int		step_		= 0;

	private tk2dUIItem				hit_item_	= null;
	private bool					end_		= false;

	public	TutorialEnd(int in_param) : base(in_param) {
	}
	//------------------------------------------------------------------------
	public	override void		init() {
		setHitmaskEnable(true, false);
		_setStep();
	}
	public	override void		final() {
		setHitmaskEnable(false, true);

		// The home back key is made usable in final, with backTitleEvent attached to its back
		// event; each call to final adds one more subscription.
		Singleton<HomeMain>.instance.android_back_key.enabled = true;
		Singleton<HomeMain>.instance.android_back_key.back
			+= Singleton<HomeMain>.instance.backTitleEvent;

		closeWindow();

		// 実績の解除
		if (SingletonBase<SocialPlatformManager>.Instance.IsAvailable) {
			if (SingletonBase<SocialPlatformManager>.Instance.IsAuthenticated) {
				List<Achievement.AchievementID> rans
					= new List<Achievement.AchievementID>(){Achievement.AchievementID.TUTORIAL_CLEAR};
				GameSystem.instance.system_data.achievement.ReportAchievements(rans);
			}
		}

		// チュートリアルが終わったことを解析
		MetapsAnalyticsScript.TrackEvent("Tutorial", "Clear");
	}
	public	override bool		end_trigger() {
		return end_;
	}
	//------------------------------------------------------------------------
	private void		_pushTarget() {
		hit_item_.OnClick		-= _pushTarget;

		closeWindow();

		step_++;
		_setStep();
	}
	private void		_pushEnd() {
		end_		= true;
	}
	private void		_setStep() {
		switch(step_) {
		case 0:
			_stepEnd1();
			break;
		case 1:
			_stepEnd2();
			break;
		case 2:
			_pushEnd();
			break;
		}
	}
	private void		_stepEnd1() {
		hit_item_	= TutorialController.getHitMaskObject().GetComponent<tk2dUIItem>();
		hit_item_.OnClick	+= _pushTarget;

		openWindow(0.0f, 160.0f, "TutorialEnd1", true);
	}
	private void		_stepEnd2() {
		hit_item_	= TutorialController.getHitMaskObject().GetComponent<tk2dUIItem>();
		hit_item_.OnClick	+= _pushEnd;

		openWindow(0.0f, 160.0f, "TutorialEnd2", false);
	}
}
}
