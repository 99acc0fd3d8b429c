/*
 * Fills the character detail screen from a CharacterInfoData and reports progress to a PlayMaker
 * FSM on the same object. setCharacter runs a coroutine that reads temp_card_data and the master
 * data, sets up the status, rarity, skill, ability, bond, free slot and quest widgets, plays the
 * start animations and sends "FINISHED". Button handlers play a sound effect, store a target in
 * next_scene_ and next_param_ or quest_id_, and send an FSM event; the FSM states do the
 * transitions and read these values back through the public properties. The regist/unregist pairs
 * and Start/OnDestroy attach and detach launcher, header and Android back key handlers, so their
 * calls must balance.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Random = UnityEngine.Random;

using ellania.Portal;
using ellania.Map;

namespace ellania.CharacterInfo
{
	/// <summary>
	/// キャラ詳細シーン.
	/// </summary>
	public partial class CharacterInfoMain : SceneMain<CharacterInfoMain>
	{
		/// <summary>
		/// Created in Awake and exposed through asset_bundles; OnDestroy disposes every value still
		/// held here.
		/// </summary>
		private Dictionary<int, AssetBundleInterface>	asset_bundles_;                 //!< アセットバンドルのハンドラ

		// オブジェクトを一括で取得できるようアサインに変更
		[SerializeField]
		private CardObject		card_object_;			//!< カードオブジェクト 
		[SerializeField]
		private TextMesh		cv_name_;				//!< CV名
		[SerializeField]
		private NumberSpriteManager	cost_num_;			//!< コスト数値
		[SerializeField]
		private GameObject[]	rare_;					//!< レア度
		[SerializeField]
		private CharacterInfoStatus		status_;		//!< ステータス.
		[SerializeField]
		private TextMesh		skill_name_;			//!< スキル名
		[SerializeField]
		private TextMesh		skill_lv_num_;			//!< スキルLvの数値部分
		[SerializeField]
		private BoxText			skill_desc_;			//!< スキル説明
		[SerializeField]
		private NumberSpriteManager	pt_num_;			//!< PTコスト数値
		[SerializeField]
		private CharacterInfoAbilityButton[]	ability_button_;	//!< 特性ボタン.
		[SerializeField]
		private CharacterInfoFreeButton			friend_ability_button_;	//!< 絆のボタン.
		[SerializeField]
		private CharacterInfoFreeAbility		free_ability_;			//!< フリースロット.
		[SerializeField]
		private AbilityChangeWindow		ability_change_;	//!< 特性変更ウインドウ(特性のアタッチはここでも行う必要有り).
		[SerializeField]
		private CharacterInfoAbilityButton[]	ability_lock_;	//!< 特性ロックのボタン.
		[SerializeField]
		private CharacterInfoFreeButton			friend_ability_lock_;	//!< 絆ロックのボタン.
		[SerializeField]
		private CharacterInfoFreeAbility		free_ability_lock_;		//!< フリースロットロック.
		[SerializeField]
		private GameObject		profile_;				//!< プロフィール.
		[SerializeField]
		private BoxText			profile_desc_;			//!< プロフィール.
		[SerializeField]
		private CharacterInfoQuest quest_;							//!< クエスト.
		[SerializeField]
		private GameObject		drama_button_;		//!< ドラマボタン.
		[SerializeField]
		private GameObject		back_button_;		//!< 戻るボタン.
		[SerializeField]
		private tk2dUIScrollableArea	scroll_area_;	//!< スクロール処理.
		[SerializeField]
		private GameObject		scroll_;				//!< スクロールするオブジェクト.
		[SerializeField]
		private BoxCollider2D	scroll_bar_collider_;	//!< スクロールバーのコライダー.
		[SerializeField]
		private CharacterInfoDramaPopupWindow	drama_popup_;	//!< ドラマ用画像をダウンロドするかのポップアップウインドウ.
		[SerializeField]
		private AbilityCardListHolder		ability_list_holder_;
		[SerializeField]
		private CharacterInfoAlphaController	alpha_controller_;	//!< α版時の一時的な表示用.
		[SerializeField]
		private TranslationAnimation[]	start_animation_list_;				//!< スタートの演出に使用するアニメーション.
		[SerializeField]
		private InfoSlide 	slide_object_;					//!< スライドさせるオブジェ.
		[SerializeField]
		private AndroidBackKey		android_back_key_;			//!< Androidの戻るボタン
		[SerializeField]
		private CharacterInfoPopup  popup_;
		[SerializeField]
		private GameObject	not_battle_window_;		//!< 「バトルに参加してはいけない」ウインドウ.
		[SerializeField]
		private GameObject cover_collider_;			//!< カード拡大時に全画面タッチを受けるためのカバー.
		[SerializeField]
		private GameObject character_root_;
		[SerializeField]
		private GameObject ability_root_;

		#region フィールド.

		public Dictionary<int, AssetBundleInterface>	asset_bundles		{ get { return asset_bundles_; } }	/// アセットバンドルのハンドラ.
		public CardObject				card_object						{ get { return card_object_; } }	/// カードオブジェクト.
		public CharacterInfoDramaPopupWindow	drama_popup				{ get { return drama_popup_; } }	/// ドラマ画像ダウンロードポップアップ.
		public AbilityCardListHolder		ability_list_holder			{ get { return ability_list_holder_; } }	/// 特性カードリスト.
		public CharacterInfoAlphaController		alpha_controller		{ get { return alpha_controller_; } }	/// α版時の一時的な表示用.
		public PlayMakerFSM					main_fsm					{ get { return main_fsm_; } }		///< FSM.
		public string					next_scene						{ get { return next_scene_; } }		/// フッターのボタンを押した時の遷移先.
		public object					next_param						{ get { return next_param_; } }		/// フッターに渡すパラメータ.
		public CharacterInfoData				parameter				{ get { return parameter_; } }		/// パラメータ.
		public int						slot_index						{ get { return slot_index_; } }		/// スロットIndex.
		public CharacterInfoFreeAbility			free_ability					{ get { return free_ability_; } }		/// フリースロットクラス.
		public AbilityChangeWindow			ability_change					{ get { return ability_change_; } }		/// 特性変更ウインドウ.
		public long						drama_id						{ set { drama_id_ = value; } get { return drama_id_;} }			/// ドラマID.
		public int						quest_id						{ set { quest_id_ = value; } get { return quest_id_;} }			/// クエストID.
		public CardData					card_data						{ set { card_data_ = value; } get { return card_data_; } }		/// カード情報.
		public CharacterBase			character_base					{ get {	return character_base_; } }				///< キャラベース情報.
		public AndroidBackKey			android_back_key				{ get { return android_back_key_; } }
		public CharacterInfoPopup		popup							{ get { return popup_; } }
		public CharacterInfoStatus		status							{ get { return status_; } }
		public GameObject				cover_collider					{ get { return cover_collider_; } }

		/// 初期.
		private	int		slot_index_;			///< スロットIndex.
		private long	drama_id_;				///< ドラマID.
		private int		quest_id_;				///< クエストID.
		/// <summary>
		/// Flipped by _pushCard; _cardScaleAnim reads it after the animation to decide whether to
		/// restore the card's layer and the back button.
		/// </summary>
		private bool	is_zoom_card_;			///< カードの演出拡大.
		/// <summary>
		/// Set at the end of setCharacterCoroutine; setEnableScrollUI only touches the quest
		/// collider when this is true.
		/// </summary>
		private bool	is_enable_quest_;		///< クエストが選択可能かどうか
		/// <summary>
		/// Starts false; _pushInfo flips it and passes it to status_.updateStatus.
		/// </summary>
		private bool	is_view_effect_status_;	///< 特性効果を含んだステータスになっているかどうか
		private GoalMoveAnimation	card_move_anim_;	/// カードを移動させるアニメーション
		private TargetScaleAnimation card_scale_anim_;	/// カードを拡大させるアニメーション

		private CharacterInfoData parameter_;           // パラメータ
		private CardData		  card_data_;			///< 送られたカードデータ.
		private CharacterBase	character_base_;		///< キャラベース情報.
		private PlayMakerFSM	main_fsm_;				///< FSM.
		/// <summary>
		/// Copied from the scene manager's parameter in Start; _back copies it into next_scene_ for
		/// the FSM.
		/// </summary>
		private string			prev_scene_;			///< 戻るときに使用する.
		private object			prev_param_;			///< 戻るときに使用する.
		private string			next_scene_;			///< フッターのボタンを押した時の遷移先.
		private object			next_param_;			///< フッターに渡すパラメータ.

		#endregion


		/// <summary>
		///  スタートの演出を行う.
		/// </summary>
		public void startAnime()
		{
			// すべてのアニメーション開始.
			foreach( TranslationAnimation anime in start_animation_list_ )
			{
				// Every animation in the list is started in the same call, followed by the slide.
				anime.play();
			}

			// スライド開始.
			slide_object_.play();
		}


		/// <summary>
		///  特性スロット情報セット.
		/// </summary>
		public void setAbility( CharacterInfoData in_data )
		{
			// Only stores the parameter and hides the character root; none of the character
			// widgets are filled here.
			parameter_ = in_data;

			// 非表示にする.
			character_root_.SetActive( false );
		}

		/// <summary>
		///  キャラクター情報のセット.
		/// </summary>
		public void setCharacter( CharacterInfoData in_data )
		{
			// コルーチンで実行させる
			StartCoroutine( setCharacterCoroutine( in_data ) );
		}

		/// <summary>
		///  フッター等のボタンのオンオフ.
		/// </summary>
		public void setEnableScrollUI( bool enabled )
		{
			// Blocks or restores input on the whole scrolling page at once: scroll area, back
			// button, ability and bond buttons, status, card and free slots.
			scroll_area_.enabled = enabled;
			scroll_.GetComponent<BoxCollider2D>().enabled = enabled;
			scroll_bar_collider_.enabled = enabled;
			back_button_.GetComponent<BoxCollider2D>().enabled = enabled;

			foreach( CharacterInfoAbilityButton ability in ability_button_ )
			{
				ability.setEnable( enabled );
			}
			friend_ability_button_.setEnable( enabled );
			status_.setEnableUI( enabled );
			card_object_.gameObject.GetComponent<BoxCollider2D>().enabled = enabled;
			free_ability_.setEnableUI( enabled );

			// クエストがない、モードが View、 DictionaryView の時には、クエスト不可能
			if( is_enable_quest_ && parameter_.mode != CharacterInfoData.Mode.View && parameter_.mode != CharacterInfoData.Mode.DictionaryView )
			{
				// Recomputed from card_data_ on every call, so the quest collider follows the
				// current open_ability_num and friendship_level.
				int current_index = _getCurrentQuestIndex( card_data_ );
				bool isEnable = _getQuestGoEnable( card_data_, current_index );
				// The collider comes on only if the quest can be entered and the UI is being
				// enabled.
				quest_.setColliderEnable( isEnable && enabled );
			}
		}

		// ドラマボタンが押せるかどうか
		public void setEnableDramaButton( bool enabled )
		{
			drama_button_.GetComponent<BoxCollider2D>().enabled = enabled;
		}
	
		/// <summary>
		/// 特性ウインドウを開く.
		/// </summary>
		public	void	openAbilityWindow( int l_slot_index )
		{
			// Stored so _pushChangeAbility can later reopen the window on the same slot.
			slot_index_ = l_slot_index;
			ability_change_.setCharacter( card_data_ );
			ability_change_.setCursor( l_slot_index );
			ability_change_.open();
			ability_list_holder_.open( l_slot_index, false );

			// 特性変更へ
			main_fsm_.SendEvent( "AbilityWindow" );
		}

		/// <summary>
		/// SlotIndexのセット.
		/// </summary>
		public	void	setSlotIndex( int l_slot_index )
		{
			slot_index_ = l_slot_index;
			ability_change_.setCursor( l_slot_index );
		}

        // ドラマへ接続
        public void goDramaConnect( int index )
        {
            // index = 0 or 1.

            bool unLocked = false;
            // Index 0 checks quest_id_1 and needs at least one opened ability; index 1 checks
            // quest_id_2 and needs two.
            if( index == 0 )
            {
                // Example: quest_id_1 = 12 with open_ability_num = 0 leaves it locked, so the
                // NotClearQuest popup is shown instead.
                unLocked = character_base_.quest_id_1 > 0 && card_data_.open_ability_num >= 1;
            }
            else
            {
                unLocked = character_base_.quest_id_2 > 0 && card_data_.open_ability_num >= 2;
            }

            if( unLocked )
            {
                // クエストに飛ばしてからドラマに接続.
                quest_id_ = ( index == 0 ? character_base_.quest_id_1 : character_base_.quest_id_2 );
                // quest_id_ is set before the event so the "Quest" state can read it through
                // quest_id.
                main_fsm_.SendEvent( "Quest" );
            }
            else
            {
                // The popup type is set before "Popup" is sent so the popup state can pick the
                // matching message.
                popup.current_type = CharacterInfoPopup.Type.NotClearQuest;
                main_fsm_.SendEvent("Popup");
            }
        }

        public void registDecideAbility()
        {
            // Each += adds another subscription, so a second regist without an unregist makes the
            // back key run the handler twice.
            android_back_key_.back += _pushDecideAbility;
        }
        
        public void unregistDecideAbility()
        {
            android_back_key_.back -= _pushDecideAbility;
        }

        public void registLauncherEvent()
        {
            // Start already adds this handler once; registLauncherEvent and unregistLauncherEvent
            // calls have to balance with that.
            GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
        }

        public void unregistLauncherEvent()
        {
            GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
        }

        public void enableLauncher( bool enable )
        {
            GameSystem.portal_manager._launcher_ctrl.EnablePanel( enable );
        }

        public void registHeaderEvent()
        {
            GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;
        }

        public void unregistHeaderEvent()
        {
            GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
        }

        public void registAndroidBackKeyEvent()
        {
            android_back_key_.back += _back;            
        }

        public void unregistAndroidBackKeyEvent()
        {
            android_back_key_.back -= _back;            
        }

        #region UnityEventFunction
        ///-----------------------------------------
		/// @brief  初期化.
		///-----------------------------------------
		private void	Awake()
		{
			// Awake builds the dictionary and looks up the FSM and the card's two animation
			// components before any other method uses them.
			asset_bundles_ = new Dictionary<int , AssetBundleInterface>();
			main_fsm_ = gameObject.GetComponent<PlayMakerFSM>();
			card_move_anim_ = card_object_.gameObject.GetComponent<GoalMoveAnimation>();
			card_scale_anim_ = card_object_.gameObject.GetComponent<TargetScaleAnimation>();
		}

		// 開始処理.
		private void	Start()
		{
			// ヘッダーとランチャー初期化.
			GameSystem.portal_manager.Init();
			GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;
	
			// BGM
			playBgm( 0 );

			// If the scene parameter is missing or of another type, the cast gives null and the
			// return target stays null.
			CharacterInfoData l_data = GameSystem.scene_manager.getParameter() as CharacterInfoData;
			if( l_data != null )
			{
				prev_scene_	 = l_data.prev_scene;
				prev_param_	 = l_data.prev_param;
			}
		}

		///-------------------------------------
		/// @brief	ランチャーのボタンが押された時のイベント
		///-------------------------------------
		void	_pushLauncherButton( string in_scene_name )
		{
			_pushHeaderAndLauncherEvent( in_scene_name );
		}

		///-------------------------------------
		/// @brief	ヘッダーのボタンが押された時のイベント
		///-------------------------------------
		void	_pushHeaderButton( )
		{
			// The header event carries no scene name, so it is read from the header controller's
			// current data.
			var strongest_finals_param = GameSystem.portal_manager._header_ctrl._strongest_finals;

			_pushHeaderAndLauncherEvent( strongest_finals_param.strongest_finals_scene_name );
		}

		///-------------------------------------
		/// @brief	ヘッダーとランチャーのボタンが押された時のイベント
		///-------------------------------------
		void	_pushHeaderAndLauncherEvent( string in_scene_name )
		{
			// SE.
			playSe( "select" );

			// next_scene_ is set before "Launcher" so the FSM state can read the target through
			// next_scene.
			next_scene_ = in_scene_name;
			main_fsm_.SendEvent( "Launcher" );

            // The move windows' colliders are switched off so an open ability window takes no
            // input during the transition; the null checks cover windows with no controller.
            if( ability_change_.move_window_controller != null ){
                ability_change_.move_window_controller.collider_controller.setEnable( false );
            }

            if( ability_list_holder_.move_window_controller != null ){
                ability_list_holder_.move_window_controller.collider_controller.setEnable( false );
            }
		}

		///-------------------------------------
		/// @brief	デストロイ(破棄)処理.
		///-------------------------------------
		private void	OnDestroy()
		{
			// Detaching from the portal manager is skipped when GameSystem.instance is already
			// gone.
			if( GameSystem.instance != null )
			{
				GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
				GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
			}

			foreach( KeyValuePair<int, AssetBundleInterface> ab in asset_bundles_ )
			{
				ab.Value.Dispose();
			}

			card_object_.Dispose();

			// Turns the launcher panel back on in case this scene disabled it through
			// enableLauncher(false).
			enableLauncher( true );
		}
		#endregion


		// 新しいキャラクター情報のセット.
		private IEnumerator setCharacterCoroutine( CharacterInfoData in_data )
		{
			// Stored first because CharacterInfoStatus reads the mode through the singleton's
			// parameter while the scroll content is built.
			parameter_ = in_data;

            CardData l_card_data = parameter_.temp_card_data;
            card_data_ = l_card_data;

            // The drama button is hidden in View, FriendView and AwakeningView modes.
            if( parameter_.mode == CharacterInfoData.Mode.View ||
				parameter_.mode == CharacterInfoData.Mode.FriendView ||
				parameter_.mode == CharacterInfoData.Mode.AwakeningView )
            {
                drama_button_.SetActive( false );
            }

			// ここでは自動体験版としては扱わない.
			// アビリティ欄は隠しておく.
			ability_root_.SetActive( false );

			// With no card data the widgets are left as they are, but the animations still start
			// and "FINISHED" is still sent.
			if( l_card_data != null )
			{
                CharacterBase l_character = GameSystem.master_storage.getCharacter( l_card_data.base_id );
				character_base_ = l_character;

                // Also hidden when the character has no drama and no quests, or when base_id is
                // 10000000 or above.
                if( ( l_character.drama_id == 0 && l_character.quest_id_1 == 0 && l_character.quest_id_2 == 0 ) ||
                    l_card_data.base_id >= 10000000 )
                {
                    // 続編以降は、クエストが実装されてからに実装.
                    drama_button_.SetActive( false );
                }

				ability_list_holder_.setCharacter( l_card_data );

				// Voice
				cv_name_.text = string.Empty;
				if( l_character != null )
				{
					// The "CV:" line is shown only for a non-empty voice name; otherwise the text
					// stays empty.
					if( l_character.character_voice.Length > 0 )
					{
						cv_name_.text = "CV:" + l_character.character_voice;
					}

					// コスト.
					cost_num_.SetNumberSprite( l_character.cost );

					// Characters that cannot battle get the warning window instead of the scroll,
					// and setupScrollObject is not called.
					if( l_character.not_battle != 0 )
					{
						scroll_.SetActive( false );
						not_battle_window_.SetActive( true );
					}
					else
					{
						not_battle_window_.SetActive( false );

						// スクロールに表示する諸々情報.
						setupScrollObject( l_card_data, l_character );
					}

					// クエスト関連.
					bool l_enableQuest = true;

					// 絆と進化のモードならクエストは挑戦できない.
					if( parameter_.mode == CharacterInfoData.Mode.FriendView ||
						parameter_.mode == CharacterInfoData.Mode.AwakeningView)
					{
						l_enableQuest = false;
					}

					// Example: open_ability_num 2 gives -1, so quests are disabled below.
					int l_quest_index = _getCurrentQuestIndex( l_card_data );
					// The quest is dropped if there is no index, no quest list, the index is
					// beyond the list, or the character has not_battle or not_base set.
					if( l_quest_index < 0 ||
						l_card_data.chara_quest_list == null ||
						l_quest_index >= l_card_data.chara_quest_list.Length ||
						l_character.not_battle != 0 ||
						l_character.not_base != 0)
					{
						// クエストが見つからない場合は、押すこともできないようにする.
						l_enableQuest = false;
					}

					// 遷移できるクエストが存在した場合は文字列の設定.
					if( l_enableQuest )
					{
						quest_.setText( CharacterInfoQuest.TextId.QuestName,
							l_card_data.chara_quest_list[ l_quest_index ].quest_name );
						quest_.setText( CharacterInfoQuest.TextId.QuestPlace,
							l_card_data.chara_quest_list[ l_quest_index ].place_name );
						// The level label is the index plus one with a leading zero, so index 1
						// shows "02".
						quest_.setText( CharacterInfoQuest.TextId.QuestLvNum,
							"0" + ( l_quest_index + 1 ).ToString() );

						bool l_enable = _getQuestGoEnable( l_card_data, l_quest_index );
						// The quest is greyed out when it cannot be entered yet or the mode is
						// View or DictionaryView.
						quest_.setEnable( l_enable &&
										 parameter_.mode != CharacterInfoData.Mode.View &&
										 parameter_.mode != CharacterInfoData.Mode.DictionaryView );
					}
					// なければクエストに関するボタンなどを消しても良いかも.
					else
					{
						// Hides the whole quest frame when no quest applies.
						quest_.setActive( false );
					}

					is_enable_quest_ = l_enableQuest;

					//プロフィールテキスト.
					profile_desc_.text = l_character.profile;
				}
			}

			// The widgets are filled first; one frame later the start animations run and the FSM
			// gets "FINISHED".
			yield return null;

			// アニメ開始させる.
			startAnime();

			main_fsm_.SendEvent( "FINISHED" );

			yield return null;
		}

		//-------------------------------
		//
		// 各UIボタンでの処理関数.
		//
		//-------------------------------

		// 戻るボタンが押されたとき.
		private void 	_back()
		{
			// SE.
			playSe( "cancel" );

			// The return target saved in Start becomes the next scene and parameter for the "Back"
			// state.
			next_scene_ = prev_scene_;
			next_param_ = prev_param_;
			main_fsm_.SendEvent( "Back" );
		}		

		// 行けるクエストへ向かうボタンが押された.
		private	void	_pushQuest()
		{
			// SE.
			playSe( "select" );

			// The next parameter is a MapCharacterQuestData built from the current quest entry,
			// with the map as the target scene.
			next_scene_ = "Map";
			MapCharacterQuestData data = new MapCharacterQuestData();
			int current_index = _getCurrentQuestIndex( card_data_ );

			// With no current quest an error is logged and no FSM event is sent.
			if( current_index < 0 )
			{
				Debug.LogError( "移動できるクエストがないのにGoが押された." );
				return;
			}

			// Example: open_ability_num 1 selects chara_quest_list[1] for the area, quest and
			// place ids.
			data.area_id_ = card_data_.chara_quest_list[ current_index ].area_id;
			data.quest_id_ = card_data_.chara_quest_list[ current_index ].quest_id;
            data.place_id_ = card_data_.chara_quest_list[ current_index ].place_id;

			next_param_ = data;

			main_fsm_.SendEvent( "Quest" );
		}

        // ドラマへ.
        private void    _pushDrama()
        {
            // SE.
            playSe( "select" );

            main_fsm_.SendEvent( "Drama" );
        }
	
		// 特性設定が押された時の処理.
		private void	_pushChangeAbility()
		{
			// SE.
			playSe( "select" );

			openAbilityWindow( slot_index_ );
		}

		// ステータスの表示を押してエフェクト後のステータスと通常のステータスを切り替える.
		private void 	_pushInfo()
		{
			// SE.
			playSe( "select" );

			// Each press switches between the two status views; the same flag is reused when
			// _pushDecideAbility refreshes the status.
			is_view_effect_status_ = !is_view_effect_status_;
			status_.updateStatus( card_data_, is_view_effect_status_ );
		}

		// フリースロットを確認.
		private void	_pushDecideAbility()
		{
			// SE.
			playSe( "select" );

			// Refreshes the free slots and status after an ability choice, then tells the ability
			// list's own FSM that it is done.
			free_ability_.setCharacter( card_data_ );
			free_ability_.setEnableUI( false );
            
			status_.updateStatus( card_data_, is_view_effect_status_ );

			ability_list_holder_.fsm.SendEvent( "FINISHED" );
		}

		// カードオブジェクトを押した時の処理.
		private	void	_pushCard()
		{
			// SE.
			playSe( "select" );

			// Not zoomed: enlarge the card, raise it to the "UI Top" layer, block the back button,
			// detach launcher and header handlers and exit the portal UI.
			if( !is_zoom_card_ )
			{
				// カードを動かすアニメーション.
				card_move_anim_.play();
				// The scale animation's base is captured from the card's current scale before it
				// plays.
				card_scale_anim_.base_scale = card_object_.transform.localScale;
				card_scale_anim_.play();

				// レイヤー変更.
				int l_layer = LayerMask.NameToLayer( "UI Top" );
				ScriptHelper.SetLayerAllChildren( card_object_.transform, l_layer );
				card_object_.gameObject.layer = l_layer;

				// 戻るボタンをオフ.
				back_button_.GetComponent<BoxCollider2D>().enabled = false;

				// ここで、クエスト開始と拡大表示用の戻るボタンを押すまでフッター、ランチャー無効化
				GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
				GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
				// Header and launcher are left only after the handlers are removed; the Android
				// back key then calls _pushCard, which shrinks the card again.
				GameSystem.portal_manager.Exit();
                android_back_key_.back += _pushCard;
			}
			else
			{
				// カードを動かすアニメーション.
				card_move_anim_.reverse();
				// Zoomed: both animations run backwards, then the portal UI is restored and its
				// handlers reattached.
				card_scale_anim_.reverse();

				// ここで、クエスト開始と拡大表示用の戻るボタンを押すまでフッター、ランチャー無効化
				GameSystem.portal_manager.Init();
				GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
				GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;

                // Removes the back key handler added when zooming in, so the key no longer toggles
                // the card.
                android_back_key_.back -= _pushCard;
			}

			// The flag flips after the branch, so _cardScaleAnim sees the state the card is moving
			// into.
			is_zoom_card_ = !is_zoom_card_;
			main_fsm_.SendEvent( "Card" );

			// The card ignores touches until _cardScaleAnim sees the scale animation end.
			card_object_.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			StartCoroutine( _cardScaleAnim() );
		}
		
		// カードが大きくなるアニメが終了時に使う.
		IEnumerator		_cardScaleAnim()
		{
			// Polls once per frame until the scale animation reports it has ended.
			while( !( card_scale_anim_.isEnd() ) )
			{
				yield return 0;
			}

			// ここで初めてコライダーを有効にして拡大した時のみ押せるようにする.
			card_object_.gameObject.GetComponent<BoxCollider2D>().enabled = true;

			// 縮小が完了した際にレイヤーを戻しておく.
			if( !is_zoom_card_ )
			{
				// The layer and back button come back only after shrinking; after enlarging the
				// card stays on "UI Top".
				int l_layer = LayerMask.NameToLayer( "UI Middle" );
				ScriptHelper.SetLayerAllChildren( card_object_.transform, l_layer );
				card_object_.gameObject.layer = l_layer;

				// 戻るボタンのオン.
				back_button_.GetComponent<BoxCollider2D>().enabled = true;
			}
		}		

		// 現在クエストの場所を特性解放とLv解放内容から取得.
		// @return 現在指定すべきクエストのインデックス..
		private int		_getCurrentQuestIndex( CardData in_card )
		{
			// Opened abilities map to a quest slot: 0 gives 0, 1 gives 1, any other count gives
			// -1.
			if( in_card.open_ability_num == 0 ) return  0;
			else if( in_card.open_ability_num == 1 ) return 1;
			return -1;
		}

		// クエストの移動ができるかできないかをFLvと特性解放内容から取得.
		private	bool	_getQuestGoEnable( CardData in_card, int in_quest_index )
		{
			// Two opened abilities means no quest; 0 needs friendship_level of 2 or more and 1
			// needs 4 or more.
			if( in_card.open_ability_num == 2 ) return false;
			if( in_card.open_ability_num == 0 && in_card.friendship_level <= 1 ) return false;
			if( in_card.open_ability_num == 1 && in_card.friendship_level <= 3 ) return false;

			// Example: open_ability_num 1 and friendship_level 4 passes the checks, so the result
			// is whether chara_quest_list[1].is_open equals 1.
			return in_card.chara_quest_list[ in_quest_index ].is_open == 1;
		}

		// スクロールに使用するオブジェクトをセットアップ.
		// @param in_card 使用するカード.
		private void	setupScrollObject( CardData in_card_data, CharacterBase in_character )
		{
			// Since this is true, comparing the mode flag with it is true exactly in
			// AwakeningView.
			const bool l_is_evo_open_ability = true;

            bool l_is_awakening_mode = ( parameter_.mode == CharacterInfoData.Mode.AwakeningView );

			// ステータス関係のセットアップ.
			status_.setupStatus( in_card_data, in_character );

			// レアリティ.
			for( int i = 0; i < rare_.Length; i++ )
			{
				// Example: rarity 3 shows rare_[0] to rare_[2] and hides the rest.
				rare_[i].SetActive( ( i < in_character.rarity ) );
			}

			//--
			//--
			//-- スキル関連
			//--
			//--

			// スキル名
			var skill_data = GameSystem.master_storage.getSkill( in_character.skill_id );
			if( skill_data != null )
			{
                string naked_name = CardUtility.convertSkillName( skill_data.name );
				skill_name_.text = naked_name;

				skill_desc_.text = skill_data.text;

				// スキルコスト数値
				pt_num_.SetNumberSprite( skill_data.skill_cost );
			}

			// スキルLV表示
			skill_lv_num_.text = in_card_data.skill_lv.ToString();

			//--
			//--
			//--特性ボタン.
			//--
			//--
            AbilityBase ability_data;
			for( int i = 0; i < ability_button_.Length; i++ )
			{
                // Button 0 uses ability_id_1; every other button uses ability_id_2.
                ability_data = GameSystem.master_storage.getAbility( i == 0 ? in_character.ability_id_1 : in_character.ability_id_2  );

				if( ability_data != null )
				{
					// Example: open_ability_num 1 makes button 0 available and button 1
					// unavailable, unless the mode is AwakeningView, which makes both available.
					bool is_available = ( i < in_card_data.open_ability_num || l_is_awakening_mode == l_is_evo_open_ability );	// このキャラが使用可能な特性か.

                    ability_button_[i].setName( ability_data.name );
                    ability_button_[i].setType( ability_data.type );
                    ability_button_[i].setValid( is_available );
                    // A lock is only shown when not_base is 0.
                    ability_button_[i].setLock( !is_available && in_character.not_base == 0 ); // 使用参不可でない限りロックなら開かないようにする.
                }
                else
                {
                    ability_button_[i].setValid( false );
                    // Buttons with no ability data are invalid and locked, again only when
                    // not_base is 0.
                    ability_button_[i].setLock( true && in_character.not_base == 0 ); // 使用参不可でない限りロックなら開かないようにする.
                }

				// 各ボタンにセットする特性.
                ability_button_[i].ability       = ability_data;
                // Ability buttons always get level 1; the bond button uses the card's skill_lv
                // instead.
                ability_button_[i].ability_level = 1;
			}

			//--
			//--
			//-- 絆ボタン.
			//--
			//--
			// 絆はInfoから解放.
            AbilityBase friendship_ability_data = GameSystem.master_storage.getAbility( in_character.friendship_ability_id );
			friend_ability_button_.setNormal();
            if( friendship_ability_data != null )
			{
				// The bond ability is usable from friendship_level 5, or always in AwakeningView.
				bool l_isFreindLvOk = in_card_data.friendship_level >= 5 || l_is_awakening_mode == l_is_evo_open_ability; // この絆が使用可能な絆レベル.
				friend_ability_button_.setValid( l_isFreindLvOk );
				friend_ability_button_.setLock( !( l_isFreindLvOk ) && in_character.not_base == 0 );	// 使用参不可でない限りロックなら開かないようにする.

				friend_ability_button_.setItem( in_character.friendship_ability_id, in_card_data  );
			}
			else
			{
				friend_ability_button_.setValid( false );
				friend_ability_button_.setLock( true && in_character.not_base == 0  );	// 使用参不可でない限りロックなら開かないようにする.
                }

			// 各ボタンにセットする特性.
            friend_ability_button_.ability       = friendship_ability_data;
			friend_ability_button_.ability_level = in_card_data.skill_lv;

			//--
			//--
			//-- フリースロット
			//--
			//--
			if( in_card_data.slot == null || in_card_data.slot.Length == 0 || in_character.not_base != 0 )
			{
				free_ability_.gameObject.SetActive( false );

				// スロットとして扱われない場合は、一早くスロットを消しておく.
				Bounds l_bounds = free_ability_.GetComponent<tk2dSprite>().GetBounds();
				// The hidden slot's height is taken off the scroll length so the page does not
				// scroll past empty space.
				scroll_area_.ContentLength -= l_bounds.size.y;
			}
			else
			{
				// When slots exist, slot_index_ becomes the first valid slot reported by the free
				// ability widget.
				free_ability_.gameObject.SetActive( true );

				// Lvスロットのセット.
				free_ability_.setCharacter( in_card_data );

				// スロットIndexを見て1番左利きのスロットを設定.
				slot_index_ = free_ability_.getLeastValidButtonIndex();
			}

			// Starts the icon downloads after all widgets are set.
			IconManager l_manager = GameSystem.instance.icon_manager;
			l_manager.download();
		}
	}
}
