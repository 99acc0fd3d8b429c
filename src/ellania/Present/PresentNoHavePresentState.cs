using UnityEngine;
using System.Collections.Generic;

namespace ellania.Present
{
[HutongGames.PlayMaker.ActionCategory ("Present")]
public class PresentNoHavePresentState : HutongGames.PlayMaker.FsmStateAction {
	/// <summary>
	/// The present_main_.
	/// </summary>
	PresentMain present_main_;

	/// <summary>
	/// Shown when the list is empty after a claim; OK or back deletes the list and finishes.
	/// </summary>
	public override void OnEnter ()
	{
		present_main_ = Singleton<PresentMain>.instance;
		present_main_.android_back_key.back += _back;

		string l_message;
		l_message = "プレゼントがありません。\nホーム画面に戻ります。";

		var l_buttons = new List<KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>>();
		l_buttons.Add (new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _okCallback));

		GameSystem.instance.popup_window.Open (l_message, l_buttons);
	}

	/// <summary>
	/// Pushes the shop callback.
	/// </summary>
	/// <param name="in_source">In source.</param>
	private void _okCallback(tk2dButton in_source)
	{
		// se
		Singleton<PresentMain>.instance.playSe ("select");

		// 閉じる
		_close ();
		Finish ();
	}

	/// <summary>
	/// Raises the back event.
	/// </summary>
	private void _back()
	{
		// OK処理
		GameSystem.instance.popup_window.Close ();
		// Back closes the popup itself, then follows the same path as OK.
		_okCallback (null);
	}

	/// <summary>
	/// Close this instance.
	/// </summary>
	private void _close()
	{
		// イベントを削除
		present_main_.android_back_key.back -= _back;

		// プレゼントxリストオブジェクトの削除
		present_main_.present_list.deleteItemList ();
	}
}
}
