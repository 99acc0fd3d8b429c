/*
 * Shows a one-button popup whose text SettingPopup gives for popup_type_, and finishes when OK is
 * pressed. Outside tutorials the Android back key is hooked on entry and unhooked on exit. A back
 * press closes the popup window, then takes the OK path.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;

namespace ellania.Setting
{
	[ActionCategory( "Setting" )]
	public class SettingOkPopupState : FsmStateAction
	{
		public SettingPopup.Type popup_type_;

		public override void OnEnter()
		{
			string message = Singleton<SettingMain>.instance.popup.getMessage( popup_type_ );
			
			List <KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> event_list =
				new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			
			event_list.Add( new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(
				PopupWindow.ButtonType.OK,
				_okCallback ) );
			
			GameSystem.instance.popup_window.Open( message, event_list );

			if( ! Tutorial.TutorialController.isTutorial( Tutorial.TutorialController.sequential_id ) ) {
				Singleton<SettingMain>.instance.android_back_key.back += _pushAndroidBack;
			}
		}

		public override void OnExit()
		{
			if( ! Tutorial.TutorialController.isTutorial( Tutorial.TutorialController.sequential_id ) ) {
				Singleton<SettingMain>.instance.android_back_key.back -= _pushAndroidBack;
			}
		}



		void _okCallback( tk2dButton in_source )
		{
			// The back-key path passes a null source, which is not read here.
			Finish();
			Singleton<SettingMain>.instance.playSe( "select" );
		}

		void _pushAndroidBack()
		{
			GameSystem.instance.popup_window.Close();
			_okCallback( null );
		}
	}
}
