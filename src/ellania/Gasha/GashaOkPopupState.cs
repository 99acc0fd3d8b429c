/*
 * Shows a one-button popup with the message for popup_type_ and finishes when OK is pressed.
 * Outside tutorials it also hooks the Android back key, which closes the popup and acts as OK.
 * OnExit removes the hook under the same tutorial check, so adding and removing stay paired as
 * long as the tutorial state is the same at enter and exit.
 */
using System;
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;
using ellania.Tutorial;

namespace ellania.Gasha
{
	[ActionCategory("Gasha")]
	public class GashaOkPopupState : FsmStateAction
	{
		public GashaPopup.Type popup_type_;

		public override void OnEnter()
		{
			string message = Singleton<GashaMain>.instance.popup.getMessage(popup_type_);

			List<KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>> callback = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			//コールバック登録
			callback.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK,_okCallback));
			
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

		private void _okCallback (tk2dButton in_source)
		{
			Finish();
			Singleton<GashaMain>.instance.playSe("select");
		}

		private void _pushAndroidBack()
		{
			//andoid戻るキー処理
			GameSystem.instance.popup_window.Close();
			// The back key skips the popup's own button, so the popup is closed here; _okCallback
			// never reads its source, so null is fine.
			_okCallback(null);
		}
	}
}
