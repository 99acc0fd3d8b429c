/*
 * PlayMaker action that shows the refusal popup with one OK button and no title, then fires "OK"
 * once the popup object is deactivated. The Android back key acts like OK and also closes the
 * window, and both paths unhook the back handler.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania;
using MiniJSON;
using ellania.Tutorial;
using ellania.State;
using System.Collections.Generic;

namespace ellania.Title
{
	/// <summary>
	/// AUPチェックを閉じる
	/// </summary>
	[ActionCategory("Title")]
	public class AcceptableUsePolicyRejectPopupState : FsmStateAction
	{
		private string event_name_ = string.Empty;

		public override void OnEnter()
		{
			TitleMain.instance.android_back_key.back += _back;

			string title = string.Empty;
			string message = "ザクセスヘブンをプレイするには\n利用規約に同意していただく必要がございます。";
			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> handler_list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			handler_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _yesCallback));
			TitleMain.instance.popup_window_custom.openPopupWindow(TitlePopupWindowCustom.WindowType.AcceptReject , title, message, handler_list);
		}

		public override void OnUpdate()
		{

			//close
			if (!TitleMain.instance.popup_window_custom.gameObject.activeSelf) {
				// Until OK is pressed or back is used, event_name_ is still empty.
				Fsm.Event(event_name_);
				return;
			}
		}
		
		private void _yesCallback(tk2dButton in_source)
		{
			TitleMain.instance.android_back_key.back -= _back;

			TitleMain.instance.playSe("select");
			event_name_ = "OK";
		}

		private void _back(){

			// _yesCallback runs first so the event name is set before Close deactivates the window
			// that OnUpdate watches.
			_yesCallback( null );
			TitleMain.instance.popup_window_custom.Close();
		}

	}
}
