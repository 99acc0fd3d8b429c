/*
 * Controls the friend search screen; FSM actions reach it through Singleton<SearchSceneMain> and
 * use the properties below to read and change its UI. Awake caches the PlayMaker FSM, hooks the
 * launcher and header events, greys out and disables the search button, and starts the
 * follow-count animation. OnDestroy removes those two handlers. Each private button handler plays
 * a sound and sends one FSM event: Back, Search, Close, Follow, InputID or Touch.
 */
using UnityEngine;
using ellania.Portal;

namespace ellania.Friend
{
	public class SearchSceneMain : SceneMain<SearchSceneMain>
	{
		[SerializeField]
		private TextMesh userid_text_;
		[SerializeField]
		private FadeQuad mask_;
		[SerializeField]
		private SearchIDTop search_id_top_;
		[SerializeField]
		private tk2dSprite search_button_;
		[SerializeField]
		private BoxCollider2D search_button_collider_;
		[SerializeField]
		private GameObject search_area_;
		[SerializeField]
		private GameObject inputId_sprite_;
		[SerializeField]
		private GameObject input_search_id_;
		[SerializeField]
		private BoxCollider2D block_collider_;
		[SerializeField]
		private GameObject guard_collider_;
		[SerializeField]
		private PointMoveAnimation follow_num_anime_;
		[SerializeField]
		private FriendEventListener event_lisnener_;
		[SerializeField]
		private AndroidBackKey android_back_key_;
		[SerializeField]
		private ScaleAnimation profill_window_;
		[SerializeField]
		private TextMesh profill_text_;
		[SerializeField]
		private BoxCollider2D back_button_collider_;

		[SerializeField]
		private string debug_searchID_ = "0";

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
		public FadeQuad mask
		{
			get
			{
				return mask_;
			}
		}

		public TextMesh userid_text
		{
			get
			{
				return userid_text_;
			}
			set
			{
				userid_text_ = value;
			}
		}
		public string debug_searchID
		{
			get
			{
				return debug_searchID_;
			}
		}
		public tk2dSprite search_button
		{
			get
			{
				return search_button_;
			}
		}
		public BoxCollider2D search_button_collider
		{
			get
			{
				return search_button_collider_;
			}
		}
		public SearchIDTop search_id_top
		{
			get
			{
				return search_id_top_;
			}
		}
		public GameObject search_area
		{
			get
			{
				return search_area_;
			}
		}
		public GameObject inputId_sprite
		{
			get
			{
				return inputId_sprite_;
			}
		}
		public GameObject input_search_id
		{
			get
			{
				return input_search_id_;
			}
		}

		/// <summary>
		/// Starts null and changes only through this setter, which lets states hold a FriendData on
		/// the scene object.
		/// </summary>
		public FriendData search_data
		{
			get
			{
				return search_data_;
			}
			set
			{
				search_data_ = value;
			}
		}
		public BoxCollider2D block_collider
		{
			get
			{
				return block_collider_;
			}
			set
			{
				block_collider_ = value;
			}
		}
		public GameObject guard_collider
		{
			get
			{
				return guard_collider_;
			}
		}
		public ScaleAnimation profill_window
		{
			get
			{
				return profill_window_;
			}
		}
		public TextMesh profill_text
		{
			get
			{
				return profill_text_;
			}
			set
			{
				profill_text_ = value;
			}
		}
		public FriendEventListener event_listener
		{
			get
			{
				return event_lisnener_;
			}
		}
		public BoxCollider2D back_button_collider
		{
			get
			{
				return back_button_collider_;
			}
		}
		public AndroidBackKey android_back_key
		{
			get
			{
				return android_back_key_;
			}
		}
		//=====================================================================
		// UnityMethod :

		private void Awake()
		{
			// Cached first, because every button handler sends its event through it.
			main_fsm_ = this.gameObject.GetComponent<PlayMakerFSM>();

			GameSystem.portal_manager.Init();

			//ランチャーのイベント登録
			GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
			//ヘッダーのイベント登録
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;
			// The search button starts grey with its collider off, so it cannot be pressed until
			// both are restored through search_button and search_button_collider.
			search_button_.color = Color.gray;
			search_button_collider_.enabled = false;

			follow_num_anime_.setPoint( 1 );

			playBgm( 0 );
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
			// Any fade alpha left over blocks scene changes, even when no fade is running. For
			// example, an alpha of 0.2 returns here.
			if( GameSystem.instance.fade.color.a > 0 )
			{
				return;
			}

			if( !( GameSystem.instance.fade.is_fadeing ) )
			{
				// The guard goes up before the scene change is requested, while FriendSceneMain
				// raises it afterwards.
				guard_collider_.SetActive( true );
				playSe( "select" );
				GameSystem.scene_manager.setScene( in_scene_name, null ); 
			}
		}

		/// <summary>
		/// Only the two portal handlers are removed, matching what Awake subscribed.
		/// </summary>
		private void OnDestroy()
		{
			GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
		}
		//=====================================================================
		// private function :

		private void _back()
		{
			// Of these handlers, only back raises the guard collider.
			playSe( "cancel" );
			main_fsm_.SendEvent( "Back" );
			guard_collider_.SetActive( true );
		}

		private void _search()
		{
			playSe( "select" );
			main_fsm_.SendEvent( "Search" );
		}

		private void _close()
		{
			// Close and back use the cancel sound; the other handlers use select.
			playSe( "cancel" );
			main_fsm_.SendEvent( "Close" );
		}

		private void _follow()
		{
			playSe( "select" );
			main_fsm_.SendEvent( "Follow" );
		}

		private void _pushTextArea()
		{
			playSe( "select" );
			main_fsm_.SendEvent( "InputID" );
		}

		private void _touchscreen()
		{
			playSe( "select" );
			main_fsm_.SendEvent( "Touch" );
		}
		//=====================================================================
		// private member :
		private PlayMakerFSM main_fsm_ = null;
		private FriendData search_data_ = null;
		private string next_scene_name_ = string.Empty;
	}
}
