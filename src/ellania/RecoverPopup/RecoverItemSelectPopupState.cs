/*
 * Shows the item selection window and waits for it to close. OnEnter hooks the Android back key,
 * disables the launcher panel and opens the window with an AP or spirit title and no buttons; list
 * rows close it themselves. Once the window's GameObject is inactive, OnUpdate unhooks the back
 * key and fires the event name left on the window.
 */
using System;
using System.Collections.Generic;

namespace ellania.RecoverPopup
{
	/**
	 * AP回復アイテム選択
	 */
	[HutongGames.PlayMaker.ActionCategory("RecoverPopup")]
	public class RecoverItemSelectPopupState : HutongGames.PlayMaker.FsmStateAction
	{
		private RecoverPopupMain recover_main_;

		/**
		 * コンストラクタ
		 */
		public RecoverItemSelectPopupState() {}

		/**
		 * 開始
		 */
		public override void OnEnter()
		{
			recover_main_ = Singleton<RecoverPopupMain>.instance;

			recover_main_.android_back_key.back += _back;

			//	Laを無効にする
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );

			_openWindow();
		}

		/**
		 * 更新
		 */
		public override void OnUpdate()
		{
			//	開いているウィンドウが一つも無くなったら
			if( !recover_main_.recover_popup_window_custom.gameObject.activeSelf )
			{
				recover_main_.android_back_key.back -= _back;
			
				string event_name = Singleton<RecoverPopupMain>.instance.recover_popup_window_custom.fsm_event_name;

				// Only "Back" and "Return" re-enable the launcher panel; "Use" leaves it disabled.
				if( string.Equals( event_name ,"Back" ) || string.Equals( event_name ,"Return" ) )
				{
					//	Laを有効にする
					GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
				}

				Fsm.Event( event_name );
			}
		}

		//	ウインドウを開く
		private void _openWindow()
		{
			string title = string.Empty;
			string message = string.Empty;

			var list = new List< KeyValuePair<PopupWindow.ButtonType , tk2dButton.ButtonHandlerDelegate>>();

			if( recover_main_.recover_type == 0 )
			{
				title = "APが不足しています";
				message = "使用するアイテムを選択してください。";
			}
			else if( recover_main_.recover_type == 1 )
			{
				title = "スピリットが不足しています";
				message = "使用するアイテムを選択してください。";
			}
			else
			{
				// An unknown recover_type is logged, and the window still opens with an empty
				// title and message.
				UnityEngine.Debug.LogError("RecoverItemSelectPopupState Not recover_type: " + recover_main_.recover_type  );
			}

			recover_main_.recover_popup_window_custom.openPopupWindow( RecoverPopupWindowCustom.WindowType.RecoverItemSelect , title , message , list );
		}

		//	バック判定
		private void _back()
		{		
			// Index 1 of recover_se_list is read without a count check, so at least two clips must
			// be configured.
			GameSystem.instance.audio_system.PlaySe( recover_main_.recover_se_list[1] );
			recover_main_.recover_popup_window_custom.fsm_event_name = "Back";
			recover_main_.recover_popup_window_custom.Close();
		}
	}
}
