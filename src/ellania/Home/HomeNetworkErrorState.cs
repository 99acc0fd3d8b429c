/*
 * Shows a network-error popup with one OK button while the banner web view is hidden. It reopens
 * the banner and finishes once the popup window is inactive. The Android back key is hooked while
 * the popup is up, and pressing it runs the OK handling and closes the popup.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using System.Collections.Generic;
using ellania.Portal;

namespace ellania.Home
{
	[ActionCategory("Home")]
	public class HomeNetworkErrorState : FsmStateAction
	{
		public HomeNetworkErrorState() {}

		public override void OnEnter()
		{
			HomeMain.instance.android_back_key.back	+= _back;

			HomeMain.instance.banner_webview_control.hide();
			_openWindow();
		}
		
		public override void OnUpdate()
		{
			if( GameSystem.instance.popup_window.gameObject.activeSelf == false )
			{
				HomeMain.instance.banner_webview_control.open();
				Finish();
			}
		}
		
		private void _openWindow()
		{
			string title = "通信エラーが発生しました";
			string message = "電波状況を確認の上、再度お試しください。";
			
			var CallbackList = new List< KeyValuePair< PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate > >();
			CallbackList.Add( new KeyValuePair< PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate >( PopupWindow.ButtonType.OK, _okCallback ) );
			
			GameSystem.instance.popup_window.Open(
					title, 
					new Color( 1.0f, 0.8f, 0.45f ), 
					message, 
					CallbackList 
			);
		}
		
		private void _okCallback( tk2dButton in_source )
		{
			// Unhooks the back key so it no longer acts once the popup is gone.
			HomeMain.instance.android_back_key.back	-= _back;
			HomeMain.instance.playSe("select");
		}

		private void _back()
		{
			_okCallback( null );
			GameSystem.instance.popup_window.Close();
		}
	}
}
