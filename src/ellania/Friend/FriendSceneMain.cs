/*
 * Controls the friend menu scene; the FSM actions reach it through Singleton<FriendSceneMain>.
 * Awake hooks the launcher, header and friend-button events, starts the counter animation, raises
 * the guard collider and plays music, and OnDestroy removes the same three handlers. A
 * friend-button press records the target scene and list type and sends the "Freind" FSM event;
 * FriendSceneFSM_End reads those values back. Launcher and header presses switch scenes directly.
 * The push handlers ignore input during a fade and raise the guard collider after acting.
 */
using UnityEngine;
using ellania.Portal;

namespace ellania.Friend
{
	public class FriendSceneMain : SceneMain<FriendSceneMain>
	{
		[SerializeField]
		private FriendButtonMain freind_button_;
		[SerializeField]
		private PointMoveAnimation counter_anime_;
		[SerializeField]
		private AndroidBackKey android_back_key_;
		[SerializeField]
		private GameObject guard_collider_;

		//=====================================================================
		// public function :
		public PlayMakerFSM main_fsm
		{
			get
			{
				return main_fsm_;
			}
		}
		public string next_scene_name
		{
			get
			{
				return next_scene_name_;
			}
		}

		public FriendSwitchData swich_page
		{
			get
			{
				return swich_page_;
			}
		}
		public FriendButtonMain freind_button
		{
			get
			{
				return freind_button_;
			}
		}
		public AndroidBackKey android_back_key
		{
			get
			{
				return android_back_key_;
			}
		}
		public GameObject guard_collider
		{
			get
			{
				return guard_collider_;
			}
		}

		//=====================================================================
		// Unityfunction :

		private void Awake()
		{
			// This is cached before any handler can run, since _pushFreindButton and _back send
			// their events through it.
			main_fsm_ = this.gameObject.GetComponent<PlayMakerFSM>();

			// Init runs before the launcher and header controllers below are used.
			GameSystem.portal_manager.Init();
			GameSystem.portal_manager._launcher_ctrl.EnablePanel (true);

			//ランチャーのイベント登録
			GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
			//ヘッダーのイベント登録
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;
			//フレンドボタンのイベント登録
			freind_button_.push_event += _pushFreindButton;

			// The guard raised next stays up until FriendButtonMain sees its button animation end
			// and turns it off.
			counter_anime_.setPoint( 1 );
			//ガードコライダーON
			guard_collider_.SetActive( true );

			playBgm( 0 );
		}

		//イベント:フレンドボタンのプッシュ
		void _pushFreindButton( string in_scene_name, ListType in_type )
		{
			if( !( GameSystem.instance.fade.is_fadeing ) )
			{
				// The buttons are disabled first, so a second press cannot change the target while
				// the FSM transition runs.
				freind_button_.setButtonEnables( false );
				playSe( "select" );
				next_scene_name_ = in_scene_name;
				swich_page_.page_name = in_type;
				// Also written to the static field, so the choice is kept outside this instance.
				FriendSwitchData.preve_type_ = in_type;
				main_fsm_.SendEvent( "Freind" );
				guard_collider_.SetActive( true );
			}
		}
		
		//イベント:ランチャーボタンのプッシュ
		void _pushLauncherButton( string in_scene_name )
		{
			_pushHeaderAndLauncherEvent( in_scene_name );
		}

		//イベント:ヘッダーボタンのプッシュ
		private void _pushHeaderButton()
		{
			_pushHeaderAndLauncherEvent( GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name );
		}

		//イベント:ヘッダーとランチャーの共通イベント
		private void _pushHeaderAndLauncherEvent( string in_scene_name )
		{
			if( !( GameSystem.instance.fade.is_fadeing ) )
			{
				playSe( "select" );
				// Passes null switch data, unlike the friend-button path, which passes swich_page.
				GameSystem.scene_manager.setScene( in_scene_name, null ); 
				guard_collider_.SetActive( true );
			}
		}


		/// <summary>
		/// Removes the handlers added in Awake, so the portal controllers stop calling into this
		/// destroyed object.
		/// </summary>
		private void OnDestroy()
		{
			GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
			freind_button_.push_event -= _pushFreindButton;
		}

		//=====================================================================
		// private fucntion :

		private void _back()
		{
			// Gives the same reply as the Android back key in FriendSceneMainState: the cancel
			// sound and the "Back" event. This one also raises the guard.
			playSe( "cancel" );
			main_fsm_.SendEvent( "Back" );
			guard_collider_.SetActive( true );
		}

		//=====================================================================
		// member variable :

		private PlayMakerFSM main_fsm_ = null;
		private string next_scene_name_ = string.Empty;
		/// <summary>
		/// The same object is reused for every press; only page_name is overwritten before it is
		/// handed to setScene.
		/// </summary>
		private FriendSwitchData swich_page_ = new FriendSwitchData();

	}
}
