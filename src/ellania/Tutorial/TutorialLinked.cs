/*
 * Explains the link level in battle as five steps advanced by taps on the hit mask. init resets
 * end_ and step_ before entering step 0, so the event always starts at the beginning. Each step
 * subscribes _pushButton once, and _pushButton unsubscribes before incrementing step_, which keeps
 * a single handler on the mask item. Step 4 sets end_; final re-enables the gauge icon's collider
 * and clears arrow, window and accent frames.
 */
using UnityEngine;
using ellania.Battle;

namespace ellania.Tutorial {
public class TutorialLinked : TutorialEvent {

	private int				step_			= 0;
	private bool			end_			= false;
	private tk2dUIItem		push_button_	= null;

	public				TutorialLinked(int in_param)
		: base(in_param) {
	}
	//------------------------------------------------------------------------
	public override void init() {
		base.init();
		setHitmaskEnable(true, false);
		push_button_	= getHitmaskUIItem();
		PlayerGutsGauge	guts_gauge	= BattleScene.instance.player_party_information_window.guts_gauge;
		// The gauge icon's collider is turned off so tapping it cannot leave the tutorial flow;
		// final turns it back on.
		guts_gauge.transform.FindChild("IconGroup/IconRoot/Icon").gameObject.GetComponent<BoxCollider2D>().enabled = false;

		end_		= false;
		step_		= 0;
		_setStep(step_);
	}
	public override void final() {
		setHitmaskEnable(false, true);
		PlayerGutsGauge	guts_gauge	= BattleScene.instance.player_party_information_window.guts_gauge;
		guts_gauge.transform.FindChild("IconGroup/IconRoot/Icon").gameObject.GetComponent<BoxCollider2D>().enabled = true;
		clearArrow();
		closeWindow();
		clearAccentFrame();
	}
	public override bool end_trigger() {
		return end_;
	}
	//------------------------------------------------------------------------
	private void	_setStep(int in_step) {
		switch(in_step) {
		case 0:
			_setpSkillPoint();
			break;
		case 1:
			_stepLinked();
			break;
		case 2:
			_stepLinked2();
			break;
		case 3:
			_stepLinked3();
			break;
		case 4:
			_stepEnd();
			break;
		}
	}
	private void	_setpSkillPoint() {
		// Adds one frame per party character, so player_party_information_window.characters needs
		// at least that many entries. These frames stay up through the later steps until final
		// clears them.
		for (int i = 0; i < BattleScene.instance.player_party.characters.Length; ++i) {
			_setEllaniaPointFrame(i);
		}

		openWindow(0.0f, 160.0f, "ZyarazyaraEllaniaPoint2", true);
		push_button_.OnClick	+= _pushButton;
	}
	private void	_stepLinked() {
		openWindow(0.0f, 160.0f, "LinkLevel1", true);
		push_button_.OnClick	+= _pushButton;
	}
	private void	_stepLinked2() {
		closeWindow();
		addAccentCircle(0.0f, -400.0f, 50.0f, 50.0f);
		openWindow(0.0f, 160.0f, "LinkLevel2", true);
		push_button_.OnClick	+= _pushButton;
	}
	private void	_stepLinked3() {
		closeWindow();
		openWindow(0.0f, 160.0f, "LinkLevel3", false);
		push_button_.OnClick	+= _pushButton;
	}
	private void	_stepEnd() {
		end_		= true;
	}
	private void	_pushButton() {
		playPageturnSE();

		push_button_.OnClick	-= _pushButton;
		++step_;
		_setStep(step_);
	}
	private void	_setEllaniaPointFrame(int in_character_id) {
		PlayerCharacterInformationWindow	ci_window	= _getCharacterWindow(in_character_id);
		Vector3 ci_position		= ci_window.transform.position;
		// The frame sits 72 right of and 31 above the character window's world position: a window
		// at (100, -300) gives a 128 by 60 frame at (172, -269).
		addAccentFrame(ci_position.x + 72.0f, ci_position.y + 31.0f,
			128.0f, 60.0f, 1.0f);
	}
	private PlayerCharacterInformationWindow	_getCharacterWindow(int in_character_id) {
		return BattleScene.instance.player_party_information_window.characters[in_character_id];
	}
}
}
