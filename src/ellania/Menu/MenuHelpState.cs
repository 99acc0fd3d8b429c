/*
 * Drives the help screen. On entry it slides the menu panels into the help layout. Each frame it
 * then follows the web view that MenuOtherMenuWebViewOpener requested through
 * push_display_webview. If the device goes offline, the web view is closed and an error popup is
 * shown. Otherwise the state polls until loading ends, opens the view, and re-enables the launcher
 * once the view is closed. Both popup handlers remove the back-key subscription added in
 * _openWindow.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using System.Collections.Generic;

namespace ellania.Menu
{
	[ActionCategory("Menu")]
	public class MenuHelpState : FsmStateAction
	{
		/// <summary>
		/// Polling interval in seconds for the web view's load state.
		/// </summary>
		private const float update_time_ = 0.1f;
		
		private MenuMain menu_instance_;
		
		private bool is_open_webview_;
		
		private float timer_;
		
		public MenuHelpState()
		{
		}

		public override void OnEnter ()
		{
			menu_instance_ = Singleton<MenuMain>.instance;
			menu_instance_.main_move.setPoint( 1 );
			menu_instance_.info_nameplate.setPoint( 1 );
			menu_instance_.menu_nameplate.setPoint( 0 );
				
		}

		public override void OnUpdate ()
		{
			// While any popup is open, all polling pauses, including the offline check.
			if ( GameSystem.instance.popup_window.gameObject.activeSelf )
			{
				return ;
			}
				
			if ( menu_instance_.push_display_webview )
			{//! @~english Detected while updating offline?
			 //! @~japanese アップデート中にオフラインになったか?
				if ( Application.internetReachability == NetworkReachability.NotReachable )
				{
					//! @~english Send the offline back state
					//! @~japanese オフライン戻りステートに送る
					menu_instance_.push_display_webview = false;
					menu_instance_.webview_control.forcedClose();
					
					_openWindow();
					
					return;
				}
				//! ~english When the web view for online
				//! @~japanese オンラインの為web viewを出す
				
				if ( !is_open_webview_ )
				{
					// At 60 fps each frame adds about 0.0167, so the load check runs about every
					// sixth frame.
					timer_ += Time.deltaTime;
					if ( timer_ >= update_time_ )
					{
						
						if ( menu_instance_.webview_control.is_load_end )
						{
							menu_instance_.webview_control.open();
							is_open_webview_ = true;
						}
						
						// The timer resets even when loading has not ended, so the next check
						// comes another 0.1 s later.
						timer_ = 0.0f;
					}
				}
				else if ( menu_instance_.webview_control.is_close )
				{
					// Clearing both flags here ends the cycle, so a new push_display_webview is
					// needed to open the view again.
					GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
					menu_instance_.push_display_webview = false;
					is_open_webview_ = false;
				}
			}
		}

		public override void OnExit ()
		{
		}
		
		private void _openWindow()
		{
			// Both handlers unsubscribe this handler, so it stays attached only while the error
			// popup is up.
			menu_instance_.android_back_key.back += _back;
			string url_text = "サーバーとの通信に失敗しました";
			string exp_text = "電波状況を確認の上、再度お試しください。";
				List< KeyValuePair< PopupWindow.ButtonType , tk2dButton.ButtonHandlerDelegate > > button_handler_list =
					new List< KeyValuePair< PopupWindow.ButtonType , tk2dButton.ButtonHandlerDelegate > >();
				button_handler_list.Add( 
					new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(
						PopupWindow.ButtonType.OK ,
						_okCallback
					)
				);
				
				GameSystem.instance.popup_window.Open( url_text , new Color(1.0f,0.8f,0.45f), exp_text , button_handler_list );
		}
		
		private void _okCallback( tk2dButton in_source )
		{
			menu_instance_.android_back_key.back -= _back;
			menu_instance_.playSe( "select" );
			
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
		}
		
		private void _back()
		{
			menu_instance_.android_back_key.back -= _back;
			menu_instance_.playSe( "cancel" );
			
			// The back key bypasses the popup's buttons, so the popup is closed here explicitly.
			GameSystem.instance.popup_window.Close();
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
		}
	}
}
