/*
 * Shows a two-button popup with the message for popup_type_ and leaves through FSM events. YES
 * sends Yes with the decide sound; NO sends No with the cancel sound. Outside tutorials the
 * Android back key is hooked, closing the popup and acting as NO. OnExit unhooks it under the same
 * tutorial check.
 */
using System;
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;
using ellania.Tutorial;

namespace ellania.Gasha
{
	[ActionCategory("Gasha")]
	public class GashaYesNoPopupState:FsmStateAction
	{
		public GashaPopup.Type popup_type_;

		public override void OnEnter()
		{
			string message = Singleton<GashaMain>.instance.popup.getMessage(popup_type_);

			List<KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>> callback = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			//コールバック登録
			callback.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.NO,_noCallback));
			callback.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.YES,_yesCallback));

			GameSystem.instance.popup_window.Open(message,callback);
			if(TutorialController.isTutorial(TutorialController.sequential_id) == false)
			{
				Singleton<GashaMain>.instance.android_back_key.back += _pushAndroidBack;
			}
		}
		
		public override void OnExit()
		{
			if(TutorialController.isTutorial(TutorialController.sequential_id) == false)
			{
				Singleton<GashaMain>.instance.android_back_key.back -= _pushAndroidBack;
			}
		}
		
		private void _yesCallback (tk2dButton in_source)
		{
			Fsm.Event("Yes");
			Singleton<GashaMain>.instance.playSe("dicide");
		}
		
		private void _noCallback (tk2dButton in_source)
		{
			Fsm.Event("No");
			Singleton<GashaMain>.instance.playSe("cancel");
		}

		private void _pushAndroidBack()
		{
			//andoid戻るキー処理
			GameSystem.instance.popup_window.Close();
			// No popup button was pressed, so the popup is closed here; _noCallback never reads
			// its source.
			_noCallback(null);
		}
	}
}
