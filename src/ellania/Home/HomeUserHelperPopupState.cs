/*
 * Shows HomeMain's helper bonus message in the custom popup's HelperResult window. It finishes at
 * once while the tutorial sequence is at or before the first-story end step, or when the message
 * is null or empty. Otherwise it hooks the back key, opens the popup and finishes once the custom
 * popup window becomes inactive. OK plays the select sound; back plays cancel and closes the
 * window; both unhook the back key.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using ellania.Tutorial;

namespace ellania.Home
{
	[ActionCategory("Home")]
	public class HomeUserHelperPopupState : FsmStateAction
	{
		public HomeUserHelperPopupState() {}
		
		public override void OnEnter()
		{
			if( TutorialController.sequential_id <= TutorialController.Sequence.ADV_2005004_END_FIRST_STORY )
			{
				Finish();
				return;
			}

			if( string.IsNullOrEmpty( Portal.HomeMain.instance.helper_bonus_message ) == true )
			{
				Finish();
				return;
			}

			Portal.HomeMain.instance.android_back_key.back += _back;

			_openWindow();
		}

		public override void OnUpdate()
		{
			if( Portal.HomeMain.instance.home_popup_window_custom.gameObject.activeSelf == false )
			{
				Finish();
			}
		}

		private void _openWindow()
		{
			string message = Portal.HomeMain.instance.helper_bonus_message;

			var CallbackList = new List< KeyValuePair< PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate > >();
			CallbackList.Add( new KeyValuePair< PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate >( PopupWindow.ButtonType.OK, _OKCallback ) );

			Portal.HomeMain.instance.home_popup_window_custom.openPopupWindow(
				HomePopupWindowCustom.WindowType.HelperResult,
				String.Empty,
				message,
				CallbackList
			);
		}
		
		private void _OKCallback( tk2dButton in_source )
		{
			Portal.HomeMain.instance.android_back_key.back -= _back;
			Portal.HomeMain.instance.playSe("select");
		}

		private void _back()
		{
			Portal.HomeMain.instance.android_back_key.back -= _back;
			
			Portal.HomeMain.instance.playSe("cancel");
			Portal.HomeMain.instance.home_popup_window_custom.Close();
		}
	}
}
