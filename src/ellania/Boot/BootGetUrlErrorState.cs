/*
 * Shows the client's boot error message in a popup with a single OK button, and lets the Android
 * back key act as that button while the popup is open. Either path removes the back-key handler,
 * plays the "select" sound, and passes the current server state to the client's boot failure
 * handler. The action finishes only when that handler returns true; otherwise the FSM stays in
 * this state.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania;

namespace ellania.Boot  {
[ActionCategory("Boot")]
public class BootGetUrlErrorState : FsmStateAction
{
	/// <summary>
	/// Looked up from the popup settings on each press, using se_name_.
	/// </summary>
	private AudioClip se_clip_;				//	se
	private string se_name_ = string.Empty; //	declide se name.

	public BootGetUrlErrorState() {
	}

    public override void OnEnter()
    {
// Android back key .
		GameSystem.instance.popup_window.popup_window_common_setting.android_back_key.back += _back;
// Android end.
		se_name_ = "select";
		string l_message = GameSystem.instance.cliant_comm.getMessage();
		Debug.Log("l_message:" + l_message);
		System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> l_button_list = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> ();
		l_button_list.Add(new System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _pushCallback));
		GameSystem.instance.popup_window.Open(l_message, l_button_list);
    }

	/// <summary>
	/// in_source is not read, which lets _back pass null.
	/// </summary>
	private void _pushCallback(tk2dButton in_source) {
// Android back key .
		GameSystem.instance.popup_window.popup_window_common_setting.android_back_key.back -= _back;
// Android end.
		se_clip_ = GameSystem.instance.popup_window.popup_window_common_setting._getSEChip(se_name_);
		GameSystem.instance.audio_system.PlaySe(se_clip_);
		// If this returns false, Finish is not called and the FSM stays in this state.
		if (GameSystem.instance.cliant_comm.callBootFailureEvent(GameSystem.instance.cliant_comm.server_state)) {
			Finish();
		}
	}

// Android back key .
	private void _back() {
		se_name_ = "select";
		// Runs the same path as OK, so the back-key handler is removed before the popup closes.
		_pushCallback(null);
		GameSystem.instance.popup_window.Close();
	}
// Android end.
}

}
