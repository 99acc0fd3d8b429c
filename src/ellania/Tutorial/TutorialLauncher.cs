/*
 * Points at one portal launcher button and ends when the player taps it. init turns off battle
 * auto mode through base.init, enables the launcher panel and the hit mask, and finds
 * portal_launcher_ plus the name chosen by param_ (param 2 gives portal_launcher_gasha). It lifts
 * that button with push and adds arrow, frame and message. _pushButton plays the sound,
 * unsubscribes and sets push_. final pops the button and clears the overlay.
 */
using UnityEngine;

namespace ellania.Tutorial {
public class TutorialLauncher : TutorialEvent {

	tk2dUIItem		push_button_	= null;
	bool			push_			= false;

	public				TutorialLauncher(int in_param)
		: base(in_param) {
	}
	//------------------------------------------------------------------------
	public override void init() {
		base.init();

		GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
		setHitmaskEnable(true, true);

		push_button_	= GameObject.Find("portal_launcher_" + _getButtonObjectName(param_)).GetComponent<tk2dUIItem>();
		push_button_.OnClick	+= _pushButton;
		push(push_button_.gameObject);

		// The z of this Vector3 is passed as the arrow's rotation, not its depth. Param 1 places
		// the arrow at (-125, -440) unrotated, param 2 at (0, -440), and any other value at the
		// origin.
		Vector3 arrow_position	= _getArrowPostion(param_);
		setArrow(arrow_position.x, arrow_position.y, arrow_position.z);
		addAccentFrame(push_button_.transform.position.x, push_button_.transform.position.y,
			145.0f, 125.0f, 1.0f);
		
		openWindow(0.0f, -215.0f, _getWindowMessageId(param_), false);
	}
	public override void final() {
		pop(push_button_.gameObject);
		setHitmaskEnable(false, true);
		clearArrow();
		closeWindow();
		clearAccentFrame();
	}
	public override bool end_trigger() {
		return push_;
	}
	//------------------------------------------------------------------------
	private void	_pushButton() {
		playPageturnSE();

		push_button_.OnClick	-= _pushButton;
		push_					= true;
	}
	private string	_getButtonObjectName(int in_param) {
		string	ret_name	= string.Empty;
		switch(in_param) {
		case 0:
			ret_name	= "home";
			break;
		case 1:
			ret_name	= "party";
			break;
		case 2:
			ret_name	= "gasha";
			break;
		case 3:
			ret_name	= "shop";
			break;
		case 4:
			ret_name	= "friend";
			break;
		}
		return ret_name;
	}
	/// <summary>
	/// Only params 1 and 2 have a message key; the others return string.Empty.
	/// </summary>
	private string	_getWindowMessageId(int in_param) {
		string	ret_window_message_id	= string.Empty;

		switch(in_param) {
		case 0:
			break;
		case 1:
			ret_window_message_id	= "LauncherParty";
			break;
		case 2:
			ret_window_message_id	= "LauncherGasha";
			break;
		case 3:
			break;
		case 4:
			break;
		}
		return ret_window_message_id;
	}
	private Vector3			_getArrowPostion(int in_param) {
		Vector3	ret = Vector3.zero;
		switch(in_param) {
		case 0:
			break;
		case 1:
			ret = new Vector3(-125.0f, -440.0f, 0.0f);
			break;
		case 2:
			ret = new Vector3(0.0f, -440.0f, 0.0f);
			break;
		}
		return ret;
	}
}
}
