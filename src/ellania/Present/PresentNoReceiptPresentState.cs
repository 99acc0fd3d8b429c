using UnityEngine;
using System.Collections.Generic;

namespace ellania.Present
{
/// <summary>
/// Shown when no gift could be selected; finishes once the popup is closed by either route.
/// </summary>
[HutongGames.PlayMaker.ActionCategory ("Present")]
public class PresentNoReceiptPresentState : HutongGames.PlayMaker.FsmStateAction {
	public override void OnEnter ()
	{
		// open popup
		Singleton<PresentMain>.instance.android_back_key.back += _back;

		string l_message;
		l_message = "受け取れるプレゼントがありません。";

		var l_buttons = new List<KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>>();
		l_buttons.Add (new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _yesCallback));

		GameSystem.instance.popup_window.Open (l_message, l_buttons);
	}

	/// <summary>
	/// Raises the update event.
	/// </summary>
	public override void OnUpdate()
	{
		// The state ends when the popup closes, not in the button callback.
		if(GameSystem.instance.popup_window.gameObject.activeSelf == false)
		{
			Finish();
		}
	}

	/// <summary>
	/// Raises the yes callback event.
	/// </summary>
	/// <param name="in_source">In source.</param>
	private void _yesCallback(tk2dButton in_source)
	{
		// close
		Singleton<PresentMain>.instance.android_back_key.back -= _back;

		// se
		Singleton<PresentMain>.instance.playSe ("select");
	}

	/// <summary>
	/// Raises the back event.
	/// </summary>
	private void _back()
	{
		// The handler is removed first, then the popup is closed.
		_yesCallback (null);
		GameSystem.instance.popup_window.Close ();
	}
}
}
