using UnityEngine;
using ellania.Portal;

namespace ellania.Option
{
	public class OptionMain : SceneMain<OptionMain>
	{
		//! @~english
		//! Setting to show/hide display
		//! @~japanese
		//! 表示・非表示の設定
		//
		[SerializeField]
		private OptionSettings option_setting_;
		
		public OptionSettings option_setting
		{
			get { return option_setting_; }
		}
		
		//! @~english
		//! sound settings
		//! set the default sound setting to save the game data
		//! @~japanese
		//! サウンド設定
		//! または、保存されたゲームデータにデフォルトの音設定を設ける
		[SerializeField]
		private SoundSetting option_set_;
		
		public SoundSetting option_set
		{
			get { return option_set_; }
			set { option_set_ = value; }
		}
		
		[SerializeField]
		private FadeQuad fade_quad_;
		
		public FadeQuad fade_quad
		{
			get { return fade_quad_; }
		}
		
		[SerializeField]
		private GameObject guard_collider_;
		
		//! @~english
		//! An area of the collider to prevent that is pressed during the fade
		//! @~japanese
		//! FAde中に押されない様にするcolliderの領域
		public GameObject guard_collider
		{
			get { return guard_collider_; }
		}
		
		
		//! @~english
		//! State the following status of transfer
		//! @~japanese
		//! 遷移する次のステートを表す
		//
		private string next_scene_name_ = string.Empty;
		
		public string next_scene_name
		{
			get { return next_scene_name_; }
		}
		
		//! @~english
		//! Finite state machine for controlling the state of the menu
		//! @~japanese
		//! メニューの状態を制御するステートマシン
		//
		[SerializeField]
		private PlayMakerFSM main_fsm_;
		
		
		[SerializeField]
		private AndroidBackKey android_back_key_;

		
		/// <summary>
		/// Values start at 1; do not reorder them if the numbers are stored or compared elsewhere.
		/// </summary>
		public enum OptionType
		{
			kBGM	= 1,
			kSE		= 2,
			kVOICE	= 3,
			kACTIVE_PASS	= 4,
			kHELP	= 5,
			kPERSONAL_SPIRIT	= 6,
			kSQUAD_MANAGEMENT	= 7,
			kBOSS_RANKING	= 8,
			kTOURNAMENT = 9,
		}
		
		//! @~english
		//! Settings screen state to transition to the follor
		//! @~japanese
		//! 設定画面の次の状態を遷移させる
		public void setScene()
		{
			// Input is locked before the load so the settings cannot change while the scene
			// switches.
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
			option_setting_.setButtonEnable( false );
			option_set_.setButtonEnable( false );
			
			// Handlers are removed only if the scene change was accepted; otherwise they stay to
			// allow a retry.
			if ( GameSystem.scene_manager.setScene( next_scene_name_ , null ) ) {
				GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
				GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
			}
		}
		
		[SerializeField]
		private UnityEngine.BoxCollider2D back_button_;
		
		//! @~english
		//! Processed during initialization
		//! @~japanese
		//! 初期化時に処理する
		//
		public void initialization()
		{
			android_back_key_.enabled = true;
			// Each initialization adds a handler; release must be called once per call to remove
			// it.
			android_back_key_.back += _back;
		}
		
		//! @~english
		//! Processes during release
		//! @~japanese
		//! リリース時に処理する
		//
		public void release()
		{
			android_back_key_.back -= _back;
			back_button_.enabled = false;
		}
		
		void Awake()
		{
			GameSystem.portal_manager.Init();
			GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;
			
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
			if ( GameSystem.instance.fade.is_fadeing )
				//! If you are fading then can not be pressed
				//! @~japanese フェードしていたら押せない
				return ;
			
			playSe("select");
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
			next_scene_name_ = in_scene_name;
			// "DataUpdate" lets the FSM save changed settings before setScene leaves.
			main_fsm_.SendEvent( "DataUpdate" );	
		}
		
		
		private void _back()
		{
			playSe( "cancel" );
			// Back always returns to "Menu" through the same save step.
			next_scene_name_ = "Menu";
			main_fsm_.SendEvent( "DataUpdate" );
		}
	}
}
