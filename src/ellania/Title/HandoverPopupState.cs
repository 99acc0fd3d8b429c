/*
 * Opens the handover introduction popup and turns the player's choice into an FSM event. OnEnter
 * does nothing if a custom popup is already showing; otherwise it hooks the back key and opens the
 * window. Yes stores "OK". No or back clears the entered ID and password on the shared handover
 * check and stores "NG". OnUpdate sends the stored event once the popup is inactive.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Title
{
	[HutongGames.PlayMaker.ActionCategory("Title")]
	public class HandoverPopupState : HutongGames.PlayMaker.FsmStateAction
	{
		private string event_name_ = string.Empty;

		public override void OnEnter()
		{
			//すでにウィンドを開いているときは開かない
			if (TitleMain.instance.popup_window_custom.gameObject.activeSelf == true)
			{
				// When this returns early the back key is not hooked, and OnUpdate sends nothing
				// until the window that is already open closes.
				return;
			}

			TitleMain.instance.android_back_key.back += _back;
		
			_openWindow();
		}

		public override void OnUpdate()
		{
			if (TitleMain.instance.popup_window_custom.gameObject.activeSelf == false)
			{
				Fsm.Event(event_name_);
			}
		}

		private void _openWindow()
		{
			string title   = "アカウント引き継ぎ";
			string message = "引き継ぎIDとパスワードを入力することで\n他端末のデータをそのまま引き継いで遊ぶことができます。";
			List<KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>> delegate_list = new List<KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>>();
			delegate_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.NO,_noCallback));
			delegate_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.YES,_yesCallback));
			
			TitleMain.instance.popup_window_custom.openPopupWindow(TitlePopupWindowCustom.WindowType.Handover,title,message,delegate_list);
		}

		private void _noCallback(tk2dButton in_source)
		{
			TitleMain.instance.android_back_key.back -= _back;
			_deleteInputParam();
			TitleMain.instance.playSe("cancel");
			event_name_ = "NG";
		}

		private void _yesCallback(tk2dButton in_source)
		{
			TitleMain.instance.android_back_key.back -= _back;
			TitleMain.instance.playSe("dicide");
			event_name_ = "OK";
		}

		private void _back()
		{
			_noCallback(null);
			TitleMain.instance.popup_window_custom.Close();
		}

		/// <summary>
		/// Clearing both fields means a cancelled handover leaves no ID or password on the shared
		/// handover check for later states that read it.
		/// </summary>
		private void _deleteInputParam()
		{
			HandoverCheck handover_check = TitleMain.instance.title_popup_window_parameter_setting_connecter.handover_check;
			handover_check.handover_id = string.Empty;
			handover_check.password = string.Empty;
		}
	}
}
