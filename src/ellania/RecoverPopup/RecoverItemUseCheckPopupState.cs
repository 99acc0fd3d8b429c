/*
 * Asks the player to confirm using the selected recovery item. OnEnter hooks the Android back key
 * and opens the confirmation window with No and Yes buttons. The message is built from the
 * selected item and the current header values. The callbacks only unhook the back key, play a
 * sound and record "Use" or "Cancel"; OnUpdate fires that event once the window's GameObject is
 * inactive.
 */
using System.Collections.Generic;

namespace ellania.RecoverPopup
{
	/**
	 * アイテム使用確認
	 */
	[HutongGames.PlayMaker.ActionCategory("RecoverPopup")]
	public class RecoverItemUseCheckPopupState : HutongGames.PlayMaker.FsmStateAction
	{
		//	メインクラス
		private RecoverPopupMain recover_main_;

		//	遷移先イベント名
		private string event_name_ = string.Empty;

		/**
		 * コンストラクタ
		 */
		public RecoverItemUseCheckPopupState() {}

		/**
		 * 開始
		 */
		public override void OnEnter()
		{
			recover_main_ = Singleton<RecoverPopupMain>.instance;
			recover_main_.android_back_key.back += _back;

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
				Fsm.Event( event_name_ );
			}
		}

		//	ウインドウを開く
		private void _openWindow()
		{
			string message = string.Empty;

			// For an unknown recover_type the error is logged and the window opens with an empty
			// message.
			if( recover_main_.recover_type == 0 )
			{
				message = GetAPMessage();
			}
			else if( recover_main_.recover_type == 1 )
			{
				message = GetBPMessage();
			}
			else
			{
				UnityEngine.Debug.LogError("RecoverConnectionState Not recover_type: " + Singleton<RecoverPopupMain>.instance.recover_type  );
			}

			var list = new List< KeyValuePair<PopupWindow.ButtonType , tk2dButton.ButtonHandlerDelegate>>();
			// いいえ
			list.Add( new KeyValuePair<PopupWindow.ButtonType , tk2dButton.ButtonHandlerDelegate>
			         ( PopupWindow.ButtonType.NO , _noCallBack ));
			// はい
			list.Add( new KeyValuePair<PopupWindow.ButtonType , tk2dButton.ButtonHandlerDelegate>
			         ( PopupWindow.ButtonType.YES , _yesCallBack ));

			recover_main_.recover_popup_window_custom.openPopupWindow( RecoverPopupWindowCustom.WindowType.RecoverItemUseCheck , string.Empty , message , list );
		}

		//	はいボタンを押した
		private void _yesCallBack( tk2dButton in_source )
		{
			// Unhooking here stops a later back press from running _noCallBack after a choice is
			// made. Sounds play only if at least two clips exist: index 0 for Yes and index 1 for
			// No.
			recover_main_.android_back_key.back -= _back;

			//	SE
			if( recover_main_.recover_se_list.Count >= 2 )
			{
				GameSystem.instance.audio_system.PlaySe( recover_main_.recover_se_list[0] );
			}
			event_name_ = "Use";
		}

		//	いいえ
		private void _noCallBack( tk2dButton in_source )
		{
			recover_main_.android_back_key.back -= _back;

			//	SE
			if( recover_main_.recover_se_list.Count >= 2 )
			{
				GameSystem.instance.audio_system.PlaySe( recover_main_.recover_se_list[1] );
			}
			event_name_ = "Cancel";
		}

		//	AP回復メッセージ
		private string GetAPMessage()
		{
			ItemData recover_data = recover_main_.recover_popup_window_custom.select_item_data;
			int now_ap = GameSystem.portal_manager._header_ctrl._ap._ap_current;
			int max_ap = GameSystem.portal_manager._header_ctrl._ap._ap_max;

			//	回復アイテム 1 , 5
			string message = recover_data.name + "を1つ消費して\nAPを回復しますか？" + 
								"\n(現在のAP " + now_ap + "/" + max_ap + ")";

			// Item id 0 is described as consuming five items, any other id as consuming one. With
			// 40 of 100 AP, the last line reads "(現在のAP 40/100)".
			if( recover_data.item_id == 0 )
			{
				 message = recover_data.name + "を5つ消費して\nAPを回復しますか？" + 
								"\n(現在のAP " + now_ap + "/" + max_ap + ")";
			}

			return message;
		}
	
		//	BP回復メッセージ
		private string GetBPMessage()
		{
			ItemData recover_data = recover_main_.recover_popup_window_custom.select_item_data;
			int now_bp = GameSystem.portal_manager._header_ctrl._spirit.spirit_;
			int max_bp = GameSystem.portal_manager._header_ctrl._spirit.max_spirit_;
			
			//	スピリット 1 , 5
			string message = recover_data.name + "を1つ消費して\nスピリットを回復しますか？" + 
								"\n(現在のスピリット " + now_bp + "/" + max_bp + ")";
			
			// Follows the same rule as the AP message, using the header's spirit_ and max_spirit_.
			if( recover_data.item_id == 0 )
			{
				message = recover_data.name + "を5つ消費して\nスピリットを回復しますか？" + 
								"\n(現在のスピリット " + now_bp + "/" + max_bp + ")";
			}
			
			return message;
		}

		//	バック判定
		private void _back()
		{		
			// Back acts like No: it records "Cancel" and closes the window, so OnUpdate then fires
			// "Cancel".
			_noCallBack( null );
			recover_main_.recover_popup_window_custom.Close();
		}
	}
}
