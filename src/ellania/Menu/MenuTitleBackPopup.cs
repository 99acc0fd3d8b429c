/*
 * Asks whether to return to the title. Menu input is locked while the popup is shown. "Yes"
 * finishes the action, and "No" or the back key fires "Back" and restores the menu buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace ellania.Menu
{
	[ActionCategory("Menu")]
	public class MenuTitleBackPopup : FsmStateAction
	{
		public MenuTitleBackPopup()
		{
		}
		
		public override void OnEnter ()
		{
			// The invite-code collider is not part of setButtonEnable's list on every path, so it
			// is disabled separately.
			Singleton<MenuMain>.instance.setButtonEnable( false );
			Singleton<MenuMain>.instance.event_code_button.collider_.enabled = false;
			
			List< KeyValuePair< PopupWindow.ButtonType , tk2dButton.ButtonHandlerDelegate > > button_handler_list = 
				new List< KeyValuePair< PopupWindow.ButtonType , tk2dButton.ButtonHandlerDelegate > >();
			
			button_handler_list.Add( 
			new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(
					PopupWindow.ButtonType.NO ,
					_pushNoButton
				)
			);
			
			button_handler_list.Add( 
				new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(
					PopupWindow.ButtonType.YES ,
					_pushYesButton
				)
			);
			
			// This subscription lives only while the state is active, because OnExit removes it.
			Singleton<MenuMain>.instance.android_back_key.back += _pushAndroidBackKey;
			GameSystem.instance.popup_window.Open( "タイトルへ戻りますか？" , button_handler_list );
		}
		
		
		public override void OnExit ()
		{
			Singleton<MenuMain>.instance.android_back_key.back -= _pushAndroidBackKey;
		}
		
		private void _pushYesButton( tk2dButton in_button )
		{
			Singleton<MenuMain>.instance.playSe( "select" );
			Finish();
		}
		
		private void _pushNoButton( tk2dButton in_button )
		{
			Singleton<MenuMain>.instance.playSe( "cancel" );
			Singleton<MenuMain>.instance.setButtonEnable( true );
			Fsm.Event( "Back" );
		}
		
		private void _pushAndroidBackKey()
		{
			// The back key bypasses the popup's buttons, so it reuses the No path and then closes
			// the popup itself.
			_pushNoButton( null );
			GameSystem.instance.popup_window.Close();
		}
	}
}
