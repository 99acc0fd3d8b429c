using UnityEngine;

namespace ellania.Tournament.Setting
{  
	/// <summary>
	/// Scene root for the tournament party setting screen. Through the singleton it exposes the
	/// scene's serialized windows, buttons and controllers, and it holds the shared edit state:
	/// party data, tournament detail, tab index, cost limit, next scene and parameter. Navigation
	/// goes through the PlayMaker FSM on the same object: launcher, header and back input set
	/// next_scene_name_ and next_parameter_, then send "End" or "Back". Awake subscribes to the
	/// portal manager's launcher and header events. OnDestroy unsubscribes them, re-enables the
	/// launcher panel and clears the party field.
	/// </summary>
	public class SettingMain : SceneMain< SettingMain >
    {
		[SerializeField]
		private CharactersWindowGroup			characters_window_group_;				//右側のステータスウィンドウ
		[SerializeField]
		private TabButtonGroup					tab_button_group_;						//上部のタブ
		[SerializeField]
		private PartyField						party_firld_;							//メイン画面のパーティフィールド
		[SerializeField]
		private SettingListHolder				setting_list_holder_;					//左側キャラクター一覧表示ホルダー
		[SerializeField]
		private GameObject						main_ui_;
		[SerializeField]
		private BoxCollider2D[]					button_list_;							//メイン画面のボタン
		[SerializeField]
		private BoxCollider2D					back_button_;
		[SerializeField]
		private BoxCollider2D					end_button_;
		[SerializeField]
		private BoxCollider2D					auto_button_;
		[SerializeField]
		private FadeQuad						fade_quad_;
		[SerializeField]
		private SettingPopup					popup_;
		[SerializeField]
		private InfoSlide						slide_object_;							//右のデータウィンドウ
		[SerializeField]
		private TranslationAnimation[]			move_object_list_;
		[SerializeField]
		private PointMoveAnimation				back_button_anim_;
		[SerializeField]
		private GameObject						back_ground_;
		[SerializeField]
		private AndroidBackKey					android_back_key_;
		/// <summary>
		/// Slot indices in the order the leader button steps through them. advanceLeaderIndex wraps
		/// from the end back to the first entry.
		/// </summary>
		[SerializeField]
		private int[]							leader_order_tbl_;
		[SerializeField]
		private CharacterAssetBundleController	assetbundle_controller_;
		[SerializeField]
		private GameObject						guard_collider_;
		[SerializeField]
		private ApuriController					apuri_controller_;
		[SerializeField]
		private GameObject						tap_collider_;


		private PlayMakerFSM	main_fsm_;
		private string			next_scene_name_ = string.Empty;
		private object			next_parameter_;
		private bool			is_from_menu_;
		/// <summary>
		/// True while the back button, not the end button, is showing. This decides what _pushBack
		/// does.
		/// </summary>
		private bool			is_back_button_ = true;
		private SettingDef.TabID	tab_index_;
		private int				cost_max_;
		private TournamentPartyData						party_data_;			// keepしておくと保存時に楽
		private	TournamentDetail	tournament_detail_;				//クエスト情報


		/* -- -- -- -- -- */
		/* プロパティ宣言 */
		/* -- -- -- -- -- */

		public CharactersWindowGroup characters_window_group{ get { return characters_window_group_; } }
		public TabButtonGroup tab_button_group{ get { return tab_button_group_; } }
		public PartyField party_firld{ get { return party_firld_; } }
		public GameObject guard_collider{ get { return guard_collider_; } }
		public SettingListHolder setting_list_holder{ get { return setting_list_holder_; } }
		public GameObject main_ui{ get { return main_ui_; } }
		public InfoSlide slide_object{ get { return slide_object_; } }
		public TranslationAnimation[] move_object_list{ get { return move_object_list_; } }
		public PointMoveAnimation back_button_anim{ get { return back_button_anim_; } }
		public PlayMakerFSM main_fsm{ get { return main_fsm_; } }
		/* 次シーン */
		public string next_scene_name{ get { return next_scene_name_; } set { next_scene_name_ = value; } }
		/* 次パラメータ */
		public object next_parameter{ get { return next_parameter_; } set { next_parameter_ = value; } }
		/* tab index */
		public SettingDef.TabID tab_index{ get { return tab_index_; } set{ tab_index_ = value; } }
		public int cost_max{ get { return cost_max_; } set{ cost_max_ = value; } }

		public TournamentPartyData party_data{ get { return party_data_; } set{ party_data_ = value; } }
		public CharacterAssetBundleController assetbundle_controller{ get { return assetbundle_controller_; } }

		public SettingPopup popup{ get { return popup_; } }
		public GameObject back_ground{ get { return back_ground_; } }
		public AndroidBackKey android_back_key{ get{ return android_back_key_; } }
		public BoxCollider2D auto_button{ get { return auto_button_; } }
		public FadeQuad fade_quad{ get { return fade_quad_; } }
		public ApuriController apuri_controller{ get { return apuri_controller_; } }
		public GameObject tap_collider{ get { return tap_collider_; } }
		
		/// メニューからシーンが遷移してきたかどうか
		public bool is_from_menu { get{ return is_from_menu_; } set{ is_from_menu_ = value; } }
		/// クエスト情報
		public TournamentDetail tournament_detail { get{ return tournament_detail_; } set{ tournament_detail_ = value; } }
		
		/// コライダー
		public void enableUI( bool enable )
		{
			// Every main-screen button collider follows enable, and the tab colliders are switched
			// through their own group.
			foreach( BoxCollider2D button in button_list_ ){
				button.enabled = enable;
			}
			
			// わざと分けてます
			tab_button_group_.setColliderEnable( enable );
		}
		
		public void enableBackButtonCollider( bool enable )
		{
			// The back and end buttons are enabled or disabled together.
			back_button_.enabled = enable;
			end_button_.enabled = enable;
		}
		
		// 戻るボタンの切り替え
		public void changeBackButton( bool is_back )
		{
			// Only one of back and end is shown at a time.
			back_button_.gameObject.SetActive( is_back );
			end_button_.gameObject.SetActive( !is_back );
			is_back_button_ = is_back;
			
		}
		
		// 黒をいじる
		public void startFade( bool reverse )
		{
			// Fading out shows the quad and takes it to half alpha. Fading back to 0 hides the
			// quad in fadeinHalfCallback once the fade is done.
			if( !reverse ){
				fade_quad_.gameObject.SetActive(true);
				fade_quad_.FadeAlphaTo( 0.5f, fadeoutHalfCallback );
			}
			else{
				fade_quad_.FadeAlphaTo( 0.0f, fadeinHalfCallback );
			}
		}
		
		// バックキーを登録
		public void registAndroidBackKeyEvent()
		{
			// Every registration needs one matching unregistration. A second += would run
			// _pushBack twice per press.
			android_back_key_.back += _pushBack;
		}
		// バックキーを登録解除
		public void unregistAndroidBackKeyEvent()
		{
			android_back_key_.back -= _pushBack;
		}

		public void enableLauncher( bool enable )
		{
			// Shows or hides the portal launcher panel. OnDestroy always re-enables it.
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( enable );
		}

		/* -- -- -- -- -- */
		/*   実装関数    */
		/* -- -- -- -- -- */
		
		private void Awake()
		{
			// The PlayMakerFSM must sit on the same GameObject. Every navigation event is sent to
			// it.
			main_fsm_ = gameObject.GetComponent<PlayMakerFSM>();

			// The portal manager is initialized before its launcher and header events are
			// subscribed.
			GameSystem.portal_manager.Init();
			GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;

			// ガードをかけておく
			guard_collider_.SetActive( true );
		}
		
		private void Start()
		{
			// Main buttons and tabs stay disabled until enableUI(true) is called.
			enableUI( false );
		}
		
		private void fadeoutHalfCallback()
		{
		}
		
		private void fadeinHalfCallback()
		{
			fade_quad_.gameObject.SetActive(false);
		}
		
		private void _pushLauncherButton( string in_scene_name )
		{
			_pushHeaderAndLauncherEvent( in_scene_name );
		}

		private void _pushHeaderButton(  )
		{
			_pushHeaderAndLauncherEvent ( GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name );
		}

		/// <summary>
		/// Launcher and header choices set the destination with a null parameter, then send "End"
		/// to the FSM.
		/// </summary>
		private void _pushHeaderAndLauncherEvent( string in_scene_name )
		{
			playSe( "select" );
			next_scene_name_ = in_scene_name;
			next_parameter_ = null;
			main_fsm_.SendEvent( "End" );
		}

		// バックボタン押下
		private void _pushBack()
		{
			// 案内中
		    if (is_back_button_){
		        playSe("cancel");
		    }
			// 戻るボタンで通知
		    else{
				next_scene_name_ = "Tournament";
				next_parameter_ = null;
				playSe("dicide");
		    }
		    main_fsm_.SendEvent("Back");
		}
		
		// リーダー変更ボタン押下
		private void _pushLeaderButton()
		{
			// Moves leadership to the next occupied slot in leader_order_tbl_, then updates the
			// field's flags and party data through setLeaderInstance, and refreshes the status
			// window.
			playSe("select");
			TournamentPartyData l_party = party_data_;
			int l_next_index = advanceLeaderIndex( l_party );
			party_firld_.setLeaderInstance( l_party.member[ l_next_index ] );

			characters_window_group_.setLeader( party_data_ );
		}

		// 画面戻る
		private void _pushScreen()
		{
			playSe("select");
			main_fsm_.SendEvent("FINISHED");
		}

		/// リーダーのindexを設定する
		private int advanceLeaderIndex( TournamentPartyData in_party_data )
		{
			// Walks leader_order_tbl_ from the current leader's position and returns the first
			// slot holding a card. E.g. table {0,2,1,3}, leader 2, members [5,-1,-1,7]: slot 1 is
			// empty, then slot 3 holds 7, so 3 is returned. IndexOf's -1 becomes 0, so an index
			// missing from the table starts at the first entry.
			int l_next_index = in_party_data.leader_index;
			do{
				int l_current_index = System.Array.IndexOf( leader_order_tbl_, l_next_index  );
				l_current_index++;
				if( l_current_index >= leader_order_tbl_.Length){
					l_current_index = 0;
				}
				
				l_next_index = leader_order_tbl_[ l_current_index ];
				
				
				if( in_party_data.member[l_next_index] > 0 ){
					// 設定先頭が存在すれば決定
					break;
				}
				
				// 一周差したらやめる
			} while( l_next_index != in_party_data.leader_index );

			return l_next_index;
		}

		/// <summary>
		/// Same deck-group test as the list holder's, but each id is resolved through game data and
		/// master storage.
		/// </summary>
		private bool checkSame( long[] in_instance_id_list, CharacterBase in_character )
		{
			foreach (long instance_id in in_instance_id_list) {

				if(instance_id <= 0){
					continue;
				}

				CardData l_card_data = GameSystem.instance.game_data.getCard( instance_id );
				CharacterBase l_chara = GameSystem.master_storage.getCharacter( l_card_data.base_id );
				if( l_chara.deck_group_id == in_character.deck_group_id ){
					return true;
				}
			}
			return false;
		}

		private void OnDestroy()
		{
			// Undoes Awake's subscriptions and leaves the launcher panel enabled.
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
			GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;

			// clearField destroys the characters that makeField instantiated.
			party_firld_.clearField();
		}
	}
}
