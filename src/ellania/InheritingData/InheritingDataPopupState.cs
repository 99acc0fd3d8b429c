/*
 * Opens the popup matching InheritingDataMain.display_popup_state and turns the player's choice
 * into a PlayMaker event. OnEnter picks the buttons per state, stores the event the OK button will
 * fire, and stores the handler the Android back key should reuse. OnExit removes the back-key hook
 * and re-enables the launcher panel. For BreakInput with both password areas empty, it finishes at
 * once without a popup.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using ellania;

namespace ellania.InheritingData
{
	/// <summary>
	/// 引き継ぎデータ ポップアップ表示
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory( "Menu" )]
	public class InheritingDataPopupState : FsmStateAction
	{
		/// <summary>
		/// The button handler that the back key reuses, so back acts as OK or as No depending on
		/// the popup.
		/// </summary>
		tk2dButton.ButtonHandlerDelegate android_back_key_event_ = null;
		/// <summary>
		/// The event fired by the buttons. OK sends whatever is stored here, while Yes and No
		/// overwrite it first.
		/// </summary>
		string state_name_ = string.Empty;

		public override void OnEnter()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
			Singleton<InheritingDataMain>.instance.android_back_key.back += _pushAndroidBackKey;

			if( Singleton<InheritingDataMain>.instance.display_popup_state == PopupState.BreakInput )
			{
				InheritingDataTop top = Singleton<InheritingDataMain>.instance.inheriting_top;
				// When both areas hold no stored password text, there is nothing to lose, so the
				// discard question is skipped.
				if( top.first_password_area.password_text.Length <= 0 && top.second_password_area.password_text.Length <= 0 )
				{
					Finish();
					return;
				}
			}
			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> table = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			string title = Singleton<InheritingDataMain>.instance.getPopupData().title;
			string msg = Singleton<InheritingDataMain>.instance.getPopupData().message;
			UnityEngine.Color color = UnityEngine.Color.white;
			switch( Singleton<InheritingDataMain>.instance.display_popup_state )
			{
				case PopupState.Complete:
					table.Add( new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.OK, _pushOkButton ) );
					// Appends the expiry stored by the registration state, in orange at size 40,
					// after the configured message.
					msg = msg + "<size=40><color=orange>\n" + Singleton<InheritingDataMain>.instance.password_limit_time_text + "</color>まで有効です。</size>";
					GameSystem.instance.popup_window.Open( title, color, msg, table, UnityEngine.TextAlignment.Center );
					android_back_key_event_ = _pushOkButton;
					state_name_ = "FINISHED";
					break;
				// The three failure states share one OK popup that sends Cancel. The current input
				// area is re-enabled with empty text so the player can type again.
				case PopupState.MismatchCount:			// fall through
				case PopupState.NoMatchError:			// fall through
				case PopupState.SettingDesable:			// fall through
					table.Add( new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.OK, _pushOkButton ) );
					GameSystem.instance.popup_window.Open( title, table );
					state_name_ = "Cancel";
					Singleton<InheritingDataMain>.instance.current_input_area.setPasswordAreaData( true, string.Empty );
					android_back_key_event_ = _pushOkButton;
					break;
				// state_name_ is not set here, because the Yes and No handlers each write their
				// own event before firing it.
				case PopupState.BreakInput:
					table.Add( new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.NO, _pushNoButton ) );
					table.Add( new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.YES, _pushYesButton ) );
					GameSystem.instance.popup_window.Open( title, table );
					android_back_key_event_ = _pushNoButton;
					break;
				case PopupState.OtherError:
					table.Add( new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.OK, _pushOkButton ) );
					GameSystem.instance.popup_window.Open( title, table );
					android_back_key_event_ = _pushOkButton;
					state_name_ = "FINISHED";
					break;
				default:
					UnityEngine.Debug.LogError( "***** 存在しないポップアップの表示を指示されましたPopupState : " + Singleton<InheritingDataMain>.instance.display_popup_state + " *****" );
					break;
			}
		}

		public override void OnExit()
		{
			Singleton<InheritingDataMain>.instance.android_back_key.back -= _pushAndroidBackKey;
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
			// Cleared so that a handler from this popup is not carried into the next one.
			android_back_key_event_ = null;
		}

		private void _pushOkButton( tk2dButton in_button )
		{
			Singleton<InheritingDataMain>.instance.playSe( "select" );
			Fsm.Event( state_name_ );
		}
		private void _pushYesButton( tk2dButton in_button )
		{
			Singleton<InheritingDataMain>.instance.playSe( "select" );
			state_name_ = "FINISHED";
			Fsm.Event( state_name_ );
		}
		private void _pushNoButton( tk2dButton in_button )
		{
			Singleton<InheritingDataMain>.instance.playSe( "cancel" );
			state_name_ = "Cancel";
			Fsm.Event( state_name_ );
		}
		private void _pushAndroidBackKey()
		{
			// Removes itself before invoking the stored handler so one press fires once. It then
			// closes the window, because no on-screen button did.
			Singleton<InheritingDataMain>.instance.android_back_key.back -= _pushAndroidBackKey;
			android_back_key_event_.Invoke( null );
			GameSystem.instance.popup_window.Close();
		}
	}
}
