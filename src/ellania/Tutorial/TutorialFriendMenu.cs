/*
 * Highlights one menu button and ends when the player taps it. init finds the button by a name
 * chosen from param_, frames it, lifts it above the hit mask with push and opens the message.
 * _pushButton plays the page-turn sound, unsubscribes and sets end_. final pops the button and
 * clears the frame, mask and window.
 */
using UnityEngine;

namespace ellania.Tutorial {

public class TutorialFriendMenu : TutorialEvent {

	private bool			end_			= false;
	private tk2dUIItem		push_button_	= null;

	//------------------------------------------------------------------------
	// 関数
	//------------------------------------------------------------------------
	public	TutorialFriendMenu(int in_param)
		: base(in_param) {
	}
	//------------------------------------------------------------------------
	public override void init() {
		// Only param 0 maps to a name (PARTY) and a message key (MenuParty); any other value
		// yields string.Empty for both.
		push_button_	= GameObject.Find(_getButtonObjectName(param_)).GetComponent<tk2dUIItem>();

		addAccentFrame(-30.0f, 325.0f, 520.0f, 135.0f, 1.0f);
		push(push_button_.gameObject);
		// Set after push, so the local z of -130 replaces push's 0.1 offset; pop still restores
		// the world z that push saved.
		push_button_.transform.localPosition	= new Vector3(push_button_.transform.localPosition.x, push_button_.transform.localPosition.y, -130.0f);
		
		openWindow(0.0f, 0.0f, _getWindowMessageId(param_), false);

		push_button_.OnClick	+= _pushButton;
		setHitmaskEnable(true, true);
	}
	public override void update() {
		base.update();
	}
	public override bool end_trigger() {
		return end_;
	}
	public override void final() {
		pop(push_button_.gameObject);
		clearAccentFrame();
		setHitmaskEnable(false, true);
		closeWindow();
	}
	//------------------------------------------------------------------------
	private void	_pushButton() {
		playPageturnSE();

		push_button_.OnClick			-= _pushButton;
		end_							= true;
	}
	private string	_getButtonObjectName(int in_param) {
		string	ret_name	= string.Empty;
		switch(in_param) {
		case 0:
			ret_name	= "PARTY";
			break;
		}
		return ret_name;
	}
	private string	_getWindowMessageId(int in_param) {
		string	ret_window_message_id	= string.Empty;

		switch(in_param) {
		case 0:
			ret_window_message_id	= "MenuParty";
			break;
		}
		return ret_window_message_id;
	}
}
}
