/*
 * Shows a yes/no warning popup before an account handover between devices with different operating
 * systems, and records the player's answer. OnEnter opens the custom title popup and hooks the
 * Android back key. The yes, no and back handlers unhook the key, set agree on the shared handover
 * check object and choose the FSM event name. OnUpdate polls the popup and, once it is no longer
 * active, sends that stored event ("Next" or "Cancel").
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Title
{
	[HutongGames.PlayMaker.ActionCategory("Title")]
	public class HandoverAnnouncePopupState : HutongGames.PlayMaker.FsmStateAction
	{
		/// <summary>
		/// Event sent when the popup closes. The button callbacks set it, so it holds "Next" or
		/// "Cancel" by the time the popup closes through them.
		/// </summary>
		private string event_name_ = string.Empty;

		public override void OnEnter()
		{
			TitleMain.instance.android_back_key.back += _back;

			string title   = "警告";
			string message = _getMessage();
			List<KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>> delegate_list = new List<KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>>();
			delegate_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.NO,_noCallback));
			delegate_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.YES,_yesCallback));

			TitleMain.instance.popup_window_custom.openPopupWindow(TitlePopupWindowCustom.WindowType.HandoverAnnounce,title,message,delegate_list);
		}

		public override void OnUpdate()
		{
			if (TitleMain.instance.popup_window_custom.gameObject.activeSelf == false)
			{
				Fsm.Event(event_name_);
			}
		}

		private void _yesCallback(tk2dButton in_source)
		{
			TitleMain.instance.android_back_key.back -= _back;
			TitleMain.instance.playSe("dicide");
			TitleMain.instance.title_popup_window_parameter_setting_connecter.handover_check.agree = true;
			event_name_ = "Next";
		}

		private void _noCallback(tk2dButton in_source)
		{
			TitleMain.instance.android_back_key.back -= _back;
			TitleMain.instance.playSe("cancel");
			TitleMain.instance.title_popup_window_parameter_setting_connecter.handover_check.agree = false;
			event_name_ = "Cancel";
		}

		/// <summary>
		/// The back key counts as "no". Unlike a button press, it has to close the popup itself so
		/// that OnUpdate sees the popup inactive.
		/// </summary>
		private void _back()
		{
			_noCallback(null);
			TitleMain.instance.popup_window_custom.Close();
		}

		private string _getMessage()
		{
			string message = string.Empty;
			message = "引き継ぐ端末OSが異なる場合\n";

			message += "引き継いだ際にマリアピースは消滅します。\n\n";
			message += "Android → iOS\n";
			message += "iOS → Android\n\n";
			message += "よろしいですか？";

			return message;
		}
	}
}
