/*
 * Root of the inheriting scene, which the FSM actions reach through Singleton<InheritingDataMain>.
 * It holds the serialized scene parts, the PlayMaker FSM on the same object, and the shared popup
 * state that actions set and later read back through getPopupData. Button, launcher, header and
 * popup handlers turn input into FSM events: Back, PushArea, Send, Touch and FINISHED. setScene
 * leaves for next_scene_name_, or for "Menu" when no scene was chosen.
 */
using UnityEngine;
using System.Collections.Generic;
using ellania;

namespace ellania.InheritingData
{
	/// <summary>
	/// 引き継ぎデータシーンのルート
	/// </summary>
	public class InheritingDataMain : SceneMain<InheritingDataMain>
	{
		/// <summary>
		/// Each entry pairs a PopupState with a title and message. When a state appears twice,
		/// getPopupData returns the earlier entry.
		/// </summary>
		[SerializeField] List<PopupData> popup_comment_list_ = null;
		[SerializeField] InheritingDataTop inheriting_top_ = null;
		[SerializeField]InheritingDataPopupWindow popup_window_ = null;
		[SerializeField] FadeQuad fade_ = null;
		[SerializeField] BoxCollider2D copy_button_collider_ = null;
		[SerializeField] tk2dSprite back_button_ = null;
		[SerializeField] BoxCollider2D button_collider_ = null;
		[SerializeField] AppTouchScreenKeyboard keyboard_ = null;
		[SerializeField] AndroidBackKey android_back_key_ = null;
		PlayMakerFSM main_fsm_ = null;
		/// <summary>
		/// Shared between this class and the FSM actions: whoever sets it decides which popup text
		/// and which button handling the next popup uses.
		/// </summary>
		PopupState display_popup_state_ = PopupState.None;

		[SerializeField] string debug_password_ = "てすと１完了";

		public bool password_configured_flg { get; set; }
		public PopupState display_popup_state { get { return display_popup_state_; } set { display_popup_state_ = value; } }
		public PlayMakerFSM main_fsm { get { return main_fsm_; } }
		public InheritingDataTop inheriting_top{ get { return inheriting_top_; } }
		public InheritingDataPopupWindow popup_window { get { return popup_window_; } }
		/// <summary>
		/// Set by _firstInput or _secondInput. The failure popups in InheritingDataPopupState reset
		/// this area, so it must be chosen before such a popup opens.
		/// </summary>
		InheritingPasswordArea current_input_area_ = null;
		public InheritingPasswordArea current_input_area { get { return current_input_area_; } }
		public FadeQuad fade { get { return fade_; } }
		public BoxCollider2D copy_button_collider{ get { return copy_button_collider_; } }
		public AppTouchScreenKeyboard keyboard { get { return keyboard_; } }
		public AndroidBackKey android_back_key { get { return android_back_key_; } }
		string next_scene_name_ = string.Empty;

		/// <summary>
		/// backButtonEnable paints the back sprite with this 0.6 grey when passed false, and with
		/// the white below when passed true.
		/// </summary>
		Color button_active_color_ = new Color( 0.6f, 0.6f, 0.6f, 1.0f );
		Color button_inactive_color_ = new Color( 1.0f, 1.0f, 1.0f, 1.0f );
		public string debug_password { get { return debug_password_; } set { debug_password_ = value; } }
		string password_limit_time_text_ = string.Empty;
		public string password_limit_time_text { get { return password_limit_time_text_; } set { password_limit_time_text_ = value; } }

		public void setScene()
		{
			if( popup_window_.isOpen() )
			{
				popup_window_.forcedClose();
			}
			// A null or empty name falls back to "Menu", so leaving through the back button or the
			// popup ends up in the menu.
			if( string.IsNullOrEmpty( next_scene_name_ ) ) next_scene_name_ = "Menu";
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
			GameSystem.scene_manager.setScene( next_scene_name_, null );
		}

		public void backButtonEnable(bool in_enabled)
		{
			if( button_collider_ == null ) { Debug.LogError( "button_collider_ is null !!" ); }
			back_button_.color = in_enabled ? button_inactive_color_ : button_active_color_;
			button_collider_.enabled = in_enabled;
		}

		/// <summary>
		/// 現在開くべきポップアップデータの取得
		/// </summary>
		/// <returns>popup データ</returns>
		public PopupData getPopupData()
		{
			// Linear scan over the inspector list. When nothing matches, it logs and returns null,
			// so callers must cope with a missing entry.
			foreach( PopupData popup_data in popup_comment_list_ )
			{
				if( popup_data.state == display_popup_state_ ) { return popup_data;  }
			}
			Debug.LogError( "popup_comment_list_ NO MATCH. state = " + display_popup_state_ );
			return null;
		}

		void Awake()
		{
			// The FSM comes from this same GameObject, so every SendEvent here drives the scene's
			// own state machine.
			main_fsm_ = gameObject.GetComponent<PlayMakerFSM>();
			GameSystem.portal_manager.Init();
			// Subscribed here and removed in OnDestroy, so the shared portal controls stop calling
			// into this scene after it is destroyed.
			GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;
			// The popup window reports button results to this object by SendMessage, and they
			// arrive in _pushOk, _pushYes and _pushNo below.
			popup_window_.owner = gameObject;
			playBgm( 0 );
		}

        void OnDestroy()
        {
            GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
            GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
        }

		private void _pushLauncherButton( string in_scene_name )
		{
			_pushHeaderAndLauncherEvent( in_scene_name );
		}

		private void _pushHeaderButton()
		{
			_pushHeaderAndLauncherEvent( GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name );
		}

		private void _pushHeaderAndLauncherEvent( string in_scene_name )
		{
			// Ignored while the global fade runs, so a tap during a transition does not send Back.
			if( GameSystem.instance.fade.is_fadeing == false )
			{
				GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
				// BreakInput makes the next popup ask whether to discard typed input. The chosen
				// scene is kept for setScene.
				display_popup_state_ = PopupState.BreakInput;
				playSe( "select" );
				next_scene_name_ = in_scene_name;
				main_fsm_.SendEvent( "Back" );
			}
		}

		/// <summary>
		/// 戻るボタン
		/// </summary>
		private void _back()
		{
			if( GameSystem.instance.fade.is_fadeing == false )
			{
				display_popup_state_ = PopupState.BreakInput;
				playSe( "cancel" );
				next_scene_name_ = "Menu";
				main_fsm_.SendEvent( "Back" );
			}
		}

		/// <summary>
		/// 1回目パスワード入力ボタン
		/// </summary>
		private void _firstInput()
		{
			current_input_area_ = inheriting_top_.first_password_area;
			// Choosing the first field clears the second one and disables it, so entry always
			// starts from the first password.
			inheriting_top_.second_password_area.setPasswordAreaData( false, string.Empty, false );
			main_fsm_.SendEvent( "PushArea" );
		}

		/// <summary>
		/// 2回目パスワード入力ボタン
		/// </summary>
		private void _secondInput()
		{
			current_input_area_ = inheriting_top_.second_password_area;
			main_fsm_.SendEvent( "PushArea" );
		}

		/// <summary>
		/// パスワードの送信
		/// </summary>
		private void _PasswordSetConnect()
		{
			main_fsm_.SendEvent( "Send" );
		}

		//--------------------------------------------------------------------
		// PopupWindow Click Event
		//--------------------------------------------------------------------
		private void _pushOk()
		{
			main_fsm_.SendEvent( "Touch" );
		}
		/// <summary>
		/// On the BreakInput popup, Yes finishes toward leaving the scene. For every other popup it
		/// sends Touch, the same as OK and No.
		/// </summary>
		private void _pushYes()
		{
			if( display_popup_state_ == PopupState.BreakInput )
			{
				main_fsm_.SendEvent( "FINISHED" );
			}
			else
			{
				main_fsm_.SendEvent( "Touch" );
			}
		}
		private void _pushNo()
		{
			main_fsm_.SendEvent( "Touch" );
		}

		/// <summary>
		/// Serializable so that popup_comment_list_ can be edited in the inspector.
		/// </summary>
		[System.Serializable]
		public class PopupData
		{
			public PopupState state;
			public string title = string.Empty;
			public string message = string.Empty;
		}

	}
}
