/*
 * Shows one follow explanation on the battle result and ends on the next tap on the hit mask. init
 * makes the mask item the tap target and turns off the battle result's back key. _pushTarget
 * unsubscribes, closes the window and moves step_ from 0 to 1, where _stepEnd sets end_. final
 * hides the mask and turns the back key on again.
 */
using UnityEngine;
using ellania.Battle;

namespace ellania.Tutorial {
public class TutorialFollow : TutorialEvent {

	private int				step_			= 0;
	private bool			end_			= false;
	private tk2dUIItem		target_			= null;

	public				TutorialFollow(int in_param)
		: base(in_param) {
	}
	//------------------------------------------------------------------------
	public override void init() {
		setHitmaskEnable(true, false);
		target_			= getHitmaskUIItem();

		BattleScene.instance.battle_result.android_back_key.enabled	= false;

		_setMainStep();
	}
	public override void final() {
		setHitmaskEnable(false, false);
		BattleScene.instance.battle_result.android_back_key.enabled	= true;
	}
	public override bool end_trigger() {
		return end_;
	}
	//------------------------------------------------------------------------
	private void	_setMainStep() {
		switch(step_) {
		case 0:
			_stepFollow();
			break;
		case 1:
			_stepEnd();
			break;
		}
	}
	private void	_pushTarget() {
		target_.OnClick		-= _pushTarget;

		closeWindow();

		step_++;
		_setMainStep();
	}

	private void	_stepFollow() {
		openWindow(0.0f, 260.0f, "FollowDescription", false);
		target_.OnClick	+= _pushTarget;
	}
	private void	_stepEnd() {
		end_	= true;
	}
}
}
