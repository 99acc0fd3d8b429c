/*
 * Shows the receipt result popup with text from PresentMain, and finishes once that popup is no
 * longer active. The OK button and the back key both play a sound, unhook the back handler and
 * delete the present item list. The back key also closes the popup itself.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Present
{
[HutongGames.PlayMaker.ActionCategory ("Present")]
public class PresentReceiptResultState : HutongGames.PlayMaker.FsmStateAction {
	/// <summary>
	/// The present_main_.
	/// </summary>
	PresentMain present_main_;

	public override void OnEnter ()
	{
		// open popup
		present_main_ = Singleton<PresentMain>.instance;
		present_main_.android_back_key.back += _back;

		GameSystem.portal_manager._launcher_ctrl.EnablePanel (false);

		string l_content;
		l_content = "<color=#ffca7a>受け取り結果</color>";
		string l_text = present_main_.getPresentReceiptResult();

		var l_buttons = new List<KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>>();
		l_buttons.Add (new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _yesCallback));

		present_main_.popup_window.openPopupWindow (PresentPopupWindowCustom.WindowType.Result, l_content, l_text, l_buttons);
	}

	/// <summary>
	/// Raises the update event.
	/// </summary>
	public override void OnUpdate()
	{
		// Finishing depends on the popup's active flag, not on the button handler, so the state
		// ends however the popup gets closed.
		if(present_main_.popup_window.gameObject.activeSelf == false)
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
		// se
		present_main_.playSe ("select");

		// close
		_close ();
	}

	private void _back()
	{
		_yesCallback (null);
		present_main_.popup_window.Close ();
	}

	/// <summary>
	/// Close this instance.
	/// </summary>
	private void _close()
	{
		// Removing the handler stops a later back press from running _back after the result popup
		// is gone.
		present_main_.android_back_key.back -= _back;

		// プレゼントxリストオブジェクトの削除
		present_main_.present_list.deleteItemList ();
	}
}
}
