using UnityEngine;
using System;
using System.Collections.Generic;





namespace ellania.Menu
{
	/// <summary>
	/// Menu scene root. It routes button presses to the main FSM and decides which scene comes
	/// next.
	/// </summary>
	public class MenuMain : SceneMain<MenuMain>
	{
		private string next_scene_name_ = string.Empty;	//! ! @~english The scene you want to move to @~japanese 遷移したいシーン
		
		//
		//! @~english
		//! Animation when switching to the menu
		//! @~japanese
		//! メニューに切り替わった時のアニメーション
		//
		[SerializeField]
		private PointMoveAnimation main_move_;
		
		public PointMoveAnimation main_move
		{
			get { return main_move_; }
			set { main_move_ = value; }
		}

		//! @~english
		//! Each button name plate
		//! @~japanese
		//! 各ボタンのネームプレート
		//
		public enum MenuType
		{
			None	= 0,
			Menu,
			Scenario,
			Character,
			AnimeArchive,
			Items,
			Option,
			ChangeName,
			Download,
			InheritingData,
			InviteCode,
			OtherHelp,
			TitleBack,
		}
		
		//
		//! @~english
		//! Button class grouping for each button
		//! @~japanese
		//! ボタン毎にまとめるボタンクラス
		//
		[Serializable]
		private class ButtonData
		{
			/// <summary>
			/// Buttons left as None are still wired in Start. The type only labels the entry.
			/// </summary>
			public MenuType type = MenuType.None;
			public MenuButton button;
			public PointMoveAnimation movepoint_;
			public string next_scene_name = string.Empty;
		}
		
		[SerializeField]
		private List<ButtonData> button_list_;
		
		[SerializeField]
		private PointMoveAnimation menu_nameplate_;
		
		//! @~english
		//! The name plate
		//! @~japanese
		//! ネームプレート
		//
		public PointMoveAnimation menu_nameplate
		{
			get { return menu_nameplate_; }
			set { menu_nameplate_ = value; }
		}
		
		[SerializeField]
		private PointMoveAnimation info_nameplate_;
		
		//! @~english
		//! Announcement
		//! @~japanese
		//! お知らせ
		//
		public PointMoveAnimation info_nameplate
		{
			get { return info_nameplate_; }
			set { info_nameplate_ = value; }
		}
		
		[SerializeField]
		private List< BoxCollider2D > help_button_collider_list_ = new List< BoxCollider2D >();
		
		[SerializeField]
		private PointMoveAnimation title_back_button_;
		
		
		[SerializeField]
		private PointMoveAnimation event_code_move_;
		
		[SerializeField]
		private WebViewControl	webview_control_;
		
		//! @~english
		//! Webview control
		//! @~japanese
		//! webatezを制御するWebviewcontrol
		//
		public WebViewControl	webview_control
		{
			get { return webview_control_; }
		}
		
		[SerializeField]
		private AndroidBackKey	android_back_key_;
		
		//! @~english
		//! When the android back key is pushed
		//! @~japanese
		//! androidのバックキーが押された時
		//
		public AndroidBackKey android_back_key
		{
			get { return android_back_key_; }
		}

		
		[SerializeField]
		private PlayMakerFSM	main_fsm_;
		
		//! @~english
		//! Main FSM
		//! @~japanese
		//! メインFSM
		//
		public PlayMakerFSM		main_fsm
		{
			get { return main_fsm_; }
		}
		
		[Serializable]
		public class MenuButtonData
		{
			public BoxCollider2D	collider_;
			public tk2dSprite		sprite_;
			public GameObject		button_object_;
		} 
		
		[SerializeField]
		private MenuButtonData event_code_button_;
		
		//! @~english
		//! Invitation code button
		//! @~japanese
		//! 招待コードボタン
		//
		public MenuButtonData event_code_button {
			get { return event_code_button_; }
		}
		
		//! @~english
		//! The destination scene
		//! @~japanese
		//! 遷移先シーン
		//
		public string next_scene_name {
			get { return next_scene_name_; }
		}
		
		[SerializeField]
		private BoxCollider2D guard_collider_;
		
		//! @~english
		//! Area control to prevent the menu from being pushed during the fade
		//! @~japanese
		//! フェードの時にメニューが押されない為の領域制御
		//
		public BoxCollider2D guard_collider
		{
			get { return guard_collider_; }
		}
		
		[SerializeField]
		private WebViewConnecter notice_web_view_;
		
		[SerializeField]
		private WebViewConnecter agreement_web_view_;
		
		private bool push_display_webview_;	//! @~english If more than webview is displayed to true this is set true  @~japanese webviewが表示される時に押された時にtrueに設定
		//! @~english
		//! If more than webview is displayed to true this is set true
		//! Push the webview before display -> detected offline false
		//! The amount of interpretation to the next state
		//! @~japanese
		//! webviewが表示される時に押された時にtrueに設定
		//! webviewが表示される前に押された->オフラインを検出してfalse
		//! 次のステートに解釈を譲渡
		//
		public bool push_display_webview
		{
			get { return push_display_webview_; }
			set { push_display_webview_ = value; }
		}
		
		private bool is_webview_open_permit_;//! @~english If webview control is permitted to open true @~japanese webview controlが開くことを許可された時にtrue
		//! @~english
		//! If webview control is permitted to open true
		//! @~japanese
		//! webview controlが開くことを許可された時にtrue
		//
		public bool is_webview_open_permit
		{
			get { return is_webview_open_permit_; }
		}
		
		//! @~english
		//! Menu operation control to true / false
		//! @~japanese
		//! メニュー操作をtrue/falseで制御
		//
		public void setButtonEnable( bool in_enable )
		{
			// Covers only colliders in this list. The invite button and help colliders are toggled
			// separately.
			foreach ( BoxCollider2D collider in menu_button_collider_list_ )
			{
				collider.enabled = in_enable;
			}
		}
		
		[SerializeField]
		private List<BoxCollider2D> menu_button_collider_list_ = new List< BoxCollider2D >(); //! @~english Collider groups recorced on the menu @~japanese メニュー上に記録しているコライダー群
		
		//! @~english
		//! Information processing when to push the menu button
		//! @~japanese
		//! メニューボタンをpushされた時の情報処理
		//
		public void pushMenuButton( string in_scene_name )
		{
			// Presses during a fade are dropped, so next_scene_name_ cannot change mid transition.
			if ( GameSystem.instance.fade.is_fadeing ) return ;
			
			playSe( "select" );
			next_scene_name_ = in_scene_name;
			// The FSM "End" event leads to MenuEndState, which loads next_scene_name_.
			main_fsm_.SendEvent( "End" );	
		}
		
		void Start()
		{
			// The guard blocks touches until MenuIdleState lifts it after the fade.
			guard_collider_.enabled = true;
			// Must run before any setButtonEnable call so the invite collider is in the list it
			// toggles.
			_setInviteCodeButton();
			foreach ( ButtonData data in button_list_ )
			{
				// Hands each button its target scene. A button with an empty name only logs an
				// error when pushed.
				data.button.scene_name = data.next_scene_name;
				data.movepoint_.setPoint( 1 );
			}
			
			title_back_button_.setPoint( 1 );
			event_code_move_.setPoint( 1 );
			
			menu_nameplate_.setPoint( 1 );
			//------
			//ゲームシステム周りの物の初期化
			GameSystem.portal_manager.Init();
			// These handlers are removed in OnDestroy; every subscription here needs a matching
			// removal there.
			GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;
			
		
			webview_control_.push_callback_ += sceneClose;
			webview_control_.push_callback_ -= sceneClose;
			// Opening a web view hides the launcher panel so it cannot be pressed over the page.
			webview_control_.push_callback_ += _disableLauncherPanel;
			// Until this is set, MenuOtherMenuWebViewOpener ignores presses.
			is_webview_open_permit_ = true;
			
			_setWebURL();
			
			playBgm(0);
		
		}
		
		void OnDestroy()
		{
			GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
			
			// Closes any popup left open, so it does not outlive the menu scene.
			GameSystem.instance.popup_window.Close();
			
			webview_control_.push_callback_ -= sceneClose;
			webview_control_.push_callback_ -= _disableLauncherPanel;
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
			// Unlike pushMenuButton, no select sound plays on this path.
			if ( GameSystem.instance.fade.is_fadeing ) return ;
				//! If you are fading then can not be pressed
				//! @~japanese フェードしていたら押せない
			
			next_scene_name_ = in_scene_name;
			main_fsm_.SendEvent( "End" );	
		}
			
		/// <summary>
		/// Locks the whole menu for leaving. After this, web views may no longer open.
		/// </summary>
		public void sceneClose()
		{
			playSe("select");
			webview_control_.push_callback_ -= sceneClose;
			webview_control_.push_callback_ -= _disableLauncherPanel;
			// Once false, MenuOtherMenuWebViewOpener._open returns early.
			is_webview_open_permit_ = false;
			setButtonEnable( false );
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
			event_code_button_.collider_.enabled = false;
			
			_setHelpButtonEnables( false );
		}
		
		//! @~english
		//! Operation to make the launcher disabled
		//! @~japanese
		//! ランチャーをdisabledにする操作
		// 
		private void _disableLauncherPanel()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
		}
		
		//! @~english
		//! Members of the Collider for the help, enabled to control the state
		//! @~japanese
		//! ヘルプ用Colliderのメンバー、enabled状態を制御させて
		//
		private void _setHelpButtonEnables( bool in_enabled )
		{
			foreach( BoxCollider2D collider in help_button_collider_list_ )
			{
				collider.enabled = in_enabled;
			}
		}
		
		//! @~english
		//! Display control of invitations button
		//! @~japanese
		//! 招待ボタンの表示制御
		//
		private void _setInviteCodeButton()
		{
			// A flag of 0 hides the invite button and keeps its collider out of setButtonEnable.
			if ( GameSystem.instance.system_data.invite_flg == 0 )
			{
				event_code_button_.button_object_.SetActive( false );
			} else {
				menu_button_collider_list_.Add( event_code_button_.collider_ );
				event_code_button_.button_object_.SetActive( true );
			}
		}
		
		//! @~english
		//! Set the URL of web view
		//! @~japanese
		//! web viewのURL設定
		//
		private void _setWebURL()
		{
			// The URLs come from system data, so pages change without a build.
			notice_web_view_.url_path = GameSystem.instance.system_data.notice_url;
			agreement_web_view_.url_path = GameSystem.instance.system_data.terms_web_url;
		}

		private void _back()
		{
			// Back is ignored during a fade, like the other scene-changing presses.
			if ( GameSystem.instance.fade.is_fadeing ) return ; //! @~english If you are fading then let's process can not be pressed @~japanese フェードしていたら押せないに処理にしよう
			
			playSe("cancel");
			main_fsm_.SendEvent( "Back" );
		}
		
		private void _push_help()
		{
			playSe("select");
			main_fsm_.SendEvent( "HelpPush" );
		}
		
		private void _pushTitleBack()
		{
			playSe( "select" );
			main_fsm_.SendEvent( "TitleBack" );
		}
		
		private void _pushEventCode()
		{
			// Buttons are locked before the event so a second tap cannot fire during the change.
			setButtonEnable( false );
			playSe("select");
			main_fsm_.SendEvent( "EventCode" );
		}
	}
}
