/*
 * Scene controller that the FSM state actions reach through Singleton. It holds the serialized UI
 * parts, the working party data, the cost cap and the next-scene choice. Awake grabs the PlayMaker
 * FSM and subscribes to the launcher and header button events; OnDestroy removes them, re-enables
 * the launcher and clears the party field. The button handlers play a sound, store state and send
 * the FSM events End, Back or Auto.
 */
using UnityEngine;
using System;
using ellania.Tutorial;

namespace ellania.Setting
{
	public class SettingMain : SceneMain<SettingMain>
	{
		//
		// Params..
		//

		[SerializeField] CharactersWindowGroup					characters_window_group_;
		[SerializeField] PartyButtonGroup						party_button_group_;
		[SerializeField] PartyField								party_firld_;
		[SerializeField] SettingListHolder						setting_list_holder_;
		[SerializeField] GameObject								main_ui_;
		[SerializeField] BoxCollider2D[]						button_list_;
		[SerializeField] BoxCollider2D							back_button_;
		[SerializeField] BoxCollider2D							end_button_;
		[SerializeField] BoxCollider2D							auto_button_;
		[SerializeField] BoxCollider2D							leader_button_;
		[SerializeField] FadeQuad								fade_quad_;
		[SerializeField] SettingPopup							popup_;
		[SerializeField] InfoSlide								slide_object_;
		[SerializeField] TranslationAnimation[]					move_object_list_;
		[SerializeField] PointMoveAnimation						back_button_anim_;
		[SerializeField] GameObject								back_ground_;
		[SerializeField] AndroidBackKey							android_back_key_;
		/// <summary>
		/// This is the order in which the leader button steps through member slots. If the current
		/// leader index is missing, IndexOf gives -1 and the walk starts from the first entry.
		/// </summary>
		[SerializeField] int[]									leader_order_tbl_;
		[SerializeField] CharacterAssetBundleController			assetbundle_controller_;
		[SerializeField] GameObject								guard_collider_;



		//
		// Fields..
		//

		// コンポーネント.

		PlayMakerFSM							main_fsm_;	// FSM.



		// パラメータ.

		string									next_scene_name_ = string.Empty;		// 次のシーン名.
		/// <summary>
		/// Launcher and header navigation set this to null; SettingEndState passes it along with
		/// next_scene_name.
		/// </summary>
		object									next_parameter_;						// 次のシーンのパラメータ.
		bool									is_from_menu_;							// メニューからか.
		/// <summary>
		/// True while the back button is shown rather than the end button; it only chooses the
		/// sound _pushBack plays.
		/// </summary>
		bool									is_back_button_ = true;					// バックボタンかどうか.

		int										main_party_index_;	// 現在のパーティ番号.
		int										cost_max_;			// コスト最大値.

		/// <summary>
		/// Filled by the party list request, edited by the drag swap and the leader and auto
		/// buttons, and read when the parties are sent.
		/// </summary>
		PartyData[]								party_data_;		// パーティデータ.



		//
		// Accessor..
		//



		public CharactersWindowGroup characters_window_group
		{
			get
			{
				return characters_window_group_;
			}
		}

		public PartyButtonGroup party_button_group
		{
			get
			{
				return party_button_group_;
			}
		}

		public PartyField party_firld
		{
			get
			{
				return party_firld_;
			}
		}

		public GameObject guard_collider
		{
			get
			{
				return guard_collider_;
			}
		}

		public SettingListHolder setting_list_holder
		{
			get
			{
				return setting_list_holder_;
			}
		}

		public GameObject main_ui
		{
			get
			{
				return main_ui_;
			}
		}

		public InfoSlide slide_object
		{
			get
			{
				return slide_object_;
			}
		}

		public TranslationAnimation[] move_object_list
		{
			get
			{
				return move_object_list_;
			}
		}

		public PointMoveAnimation back_button_anim
		{
			get
			{
				return back_button_anim_;
			}
		}

		public PlayMakerFSM main_fsm
		{
			get
			{
				return main_fsm_;
			}
		}

		// The next scene name.
		public string next_scene_name
		{
			get
			{
				return next_scene_name_;
			}
			set
			{
				next_scene_name_ = value;
			}
		}

		// The next parameter of the scene.
		public object next_parameter
		{
			get
			{
				return next_parameter_;
			}
			set
			{
				next_parameter_ = value;
			}
		}

		// Current party index.
		public int main_party_index
		{
			get
			{
				return main_party_index_;
			}
			set
			{
				main_party_index_ = value;
			}
		}

		// cost max.
		public int cost_max
		{
			get
			{
				return cost_max_;
			}
			set
			{
				cost_max_ = value;
			}
		}

		// Party data..
		public PartyData[] party_data
		{
			get
			{
				return party_data_;
			}
			set
			{
				party_data_ = value;
			}
		}

		public CharacterAssetBundleController assetbundle_controller
		{
			get
			{
				return assetbundle_controller_;
			}
		}

		public SettingPopup popup
		{
			get
			{
				return popup_;
			}
		}

		public GameObject back_ground
		{
			get
			{
				return back_ground_;
			}
		}

		public AndroidBackKey android_back_key
		{
			get
			{
				return android_back_key_;
			}
		}

		public BoxCollider2D auto_button
		{
			get
			{
				return auto_button_;
			}
		}

		public bool is_from_menu
		{
			set
			{
				is_from_menu_ = value;
			}
			get
			{
				return is_from_menu_;
			}
		}



		//
		// Action functions..
		//

		/// <summary>
		/// UIの有効化.
		/// </summary>
		public void enableUI( bool enable )
		{
			// Toggles every collider in button_list_ and the party buttons together; Start turns
			// them off and SettingMainState turns them on while it is active.
			foreach( BoxCollider2D col in button_list_ )
			{
				col.enabled = enable;
			}
			party_button_group_.setColliderEnable( enable );
		}

		/// <summary>
		/// Change use button enabled.
		/// </summary>
		public void enableBackButtonCollider( bool enable )
		{
			// Only the colliders change; the buttons stay visible, unlike in changeBackButton.
			back_button_.enabled = enable;
			end_button_.enabled = enable;
		}


		public void changeBackButton( bool is_back )
		{
			// Exactly one of the back and end buttons is active at a time; the flag lets the
			// Android back key play the matching sound.
			back_button_.gameObject.SetActive( is_back );
			end_button_.gameObject.SetActive( ! is_back );
			is_back_button_ = is_back;
		}

		/// <summary>
		/// フェード開始.
		/// </summary>
		public void startFade( bool reverse )
		{
			// The leader button stays off during the fade and is turned back on in the callback
			// given to FadeAlphaTo; the fade back to alpha 0 also hides the fade quad.
			leader_button_.enabled = false;
			if( ! reverse ) {
				fade_quad_.gameObject.SetActive( true );
				fade_quad_.FadeAlphaTo( 0.5f, fadeoutHalfCallback );
			} else {
				fade_quad_.FadeAlphaTo( 0, fadeinHalfCallback );
			}
		}
		
		/// <summary>
		/// Android戻るキーのイベント追加.
		/// </summary>
		public void registAndroidBackKeyEvent()
		{
			// Each registration needs one matching removal, since a second += adds _pushBack again
			// and it would then run twice per press.
			android_back_key_.back += _pushBack;
		}
		
		/// <summary>
		/// Android戻るキイベント解除.
		/// </summary>
		public void unregistAndroidBackKeyEvent()
		{
			android_back_key_.back -= _pushBack;
		}

		public void enableLauncher( bool enable )
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(enable);
		}



		//
		// MonoBehaviour functions.
		//

		// Use this for initialization.
		void Awake()
		{
			// The FSM must sit on this GameObject, because every button handler sends its events
			// through it.
			main_fsm_ = gameObject.GetComponent<PlayMakerFSM>();
			GameSystem.portal_manager.Init();
			GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;
			guard_collider_.SetActive(true);
		}
		
		void Start()
		{
			enableUI( false );
		}



		void fadeoutHalfCallback()
		{
			leader_button_.enabled = true;
		}

		void fadeinHalfCallback()
		{
			leader_button_.enabled = true;
			fade_quad_.gameObject.SetActive( false );
		}



		//
		// Event funcctions.
		//

		/// <summary>
		/// ランチャー、ヘッダーボタン関連.
		/// </summary>
		void _pushLauncherButton(string in_scene_name)
		{
			_pushHeaderAndLauncherEvent(in_scene_name);
		}
		void _pushHeaderButton()
		{
			_pushHeaderAndLauncherEvent(GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name);
		}
		/// <summary>
		/// The launcher and header buttons both end here: the scene name is stored, the parameter
		/// is cleared and End is sent, and SettingEndState then reads these two fields.
		/// </summary>
		void _pushHeaderAndLauncherEvent( string in_scene_name )
		{
			playSe( "select" );
			next_scene_name_ = in_scene_name;
			next_parameter_ = null;
			main_fsm_.SendEvent( "End" );
		}

		/// <summary>
		/// 戻るボタン.
		/// </summary>
		void _pushBack()
		{
			// Plays cancel when the back button is shown and dicide when the end button is shown;
			// either way the FSM gets Back.
			if( is_back_button_ ) {
				playSe( "cancel" );
			} else {
				playSe( "dicide" );
			}
			main_fsm_.SendEvent( "Back" );
		}



		//
		// Private functions..
		//

		/// <summary>
		/// 先頭キャラ変更ボタン.
		/// </summary>
		void _pushLeaderButton()
		{
			playSe( "select" );
			// Picks the next filled slot in leader order, points the field's leader at that member
			// and refreshes the character windows from the main party.
			PartyData party = party_data_[ main_party_index_ ];
			
			int index = advanceLeaderIndex( party );
			
			party_firld_.setLeaderInstance(
				party.member[ index ]
				);
			
			characters_window_group_.setLeader( party_data_[ main_party_index_ ] );

		}

		/// <summary>
		/// オートボタン.
		/// </summary>
		void _pushAutoButton()
		{
			playSe( "select" );
			// The main party goes to auto selection with the cost cap, then Auto is sent to the
			// FSM.
			AutoMemberUtility.selectAutoMember( party_data_[ main_party_index_ ], cost_max_ );
			main_fsm_.SendEvent( "Auto" );
		}

		/// <summary>
		/// リーダー変更インデックス設定.
		/// </summary>
		int advanceLeaderIndex( PartyData in_party_data )
		{
			// Walks leader_order_tbl_ cyclically from the current leader and returns the first
			// slot whose member id is positive. Example: with table {0,1,2,3,4,5}, leader 2 and
			// ids only in slots 0 and 2, slots 3 to 5 are empty, so the walk wraps and returns 0.
			// If no other slot is filled, it stops back at the leader and returns it.
			int index = in_party_data.leader_index;
			
			do {
				
				int data_index = Array.IndexOf<int>( leader_order_tbl_, index );
				data_index ++;
				if( data_index >= leader_order_tbl_.Length ) {
					data_index = 0;
				}
				
				index = leader_order_tbl_[ data_index ];

				if( in_party_data.member[ index ] > 0 ) {
					break;
				}
				
			} while( index != in_party_data.leader_index );
			
			return index;
		}
		
		bool checkSame( long[] in_instance_id_list, CharacterBase in_character )
		{
			// Reports whether any positive id in the list is a card whose master character shares
			// deck_group_id with in_character; ids of zero or below are skipped.
			foreach( long instance_id in in_instance_id_list ) {
				if( instance_id <= 0 ) continue;
				
				CardData card_data = GameSystem.instance.game_data.getCard( instance_id );
				CharacterBase character_base = GameSystem.master_storage.getCharacter( card_data.base_id );
				
				if( character_base.deck_group_id == in_character.deck_group_id ) {
					return true;
				}
			}
			return false;
		}

		void OnDestroy()
		{
			// Undoes Awake: the launcher panel is re-enabled, both handlers are removed and the
			// party field is cleared.
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
			GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
			party_firld_.clearField();
		}
	}
}
