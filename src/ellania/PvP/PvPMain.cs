/*
 * Drives the PvP lobby, search and result screens from a single scene object that the PlayMaker
 * state actions reach through Singleton<PvPMain>.instance. Init picks up the sibling
 * AndroidBackKey, PvPEventListener and PlayMakerFSM, hooks the portal launcher and header buttons,
 * and fills the medal counter and medal shop lists from menu_data_. The state actions then share
 * data through its public fields: menu_data_, search_data_, search_user_id_, result_data_,
 * next_scene_name and bgm_pvp_flag. They also subscribe to PvPEventListener events, which are
 * forwarded only while launcher_flag_ is false. OnDestroy removes the launcher and header
 * subscriptions that Init added.
 */
using UnityEngine;
using System.Collections.Generic;
using ellania.RecoverPopup;
using HutongGames.PlayMaker;

namespace ellania.PvP
{
	/// <summary>
	/// Shows one ItemIcon per party slot, either from a plain list of character ids or from the PvP
	/// menu response.
	/// </summary>
	public class PartyCharaList : MonoBehaviour
	{
		// 設定で埋めるパラメータ.
		public GameObject chara_icon_obj_;
		public Transform parent_trans_;
		public BoxCollider2D box_collider_;
		public float offset_x_;
		public float offset_y_;

		// テンプレートの定義時に埋めるパラメータ.
		public ItemIcon[] item_icon_;

		// 自動的に計算されて変化するパラメータ.
		public int[] list_order;

		/// <summary>
		/// For each slot i, a positive id sets a character icon and zero or a negative id hides
		/// that slot. in_id_list must have at least item_icon_.Length entries.
		/// </summary>
		public void CreateCharaIcon( int[] in_id_list )
		{
			for( int i = 0; i < item_icon_.Length; ++i )
			{
				if( in_id_list[i] > 0 )
				{
					item_icon_[i].setItem( GameDef.PRIZE_TYPE_CHARACTER, in_id_list[i] );
				}
				else
				{
					item_icon_[i].gameObject.SetActive( false );
				}
			}
		}

		/// <summary>
		/// card_data holds entries only for occupied slots, in slot order, so count advances only
		/// when a member is present. Example: member {5,0,7} gives list {card_data[0].base_id, -1,
		/// card_data[1].base_id} and list_order {0,0,1}. Empty slots keep the default 0 in
		/// list_order.
		/// </summary>
		public void CreateCharaIcon( PvpMenuResponse in_menu_data )
		{
			int count = 0;
			int[] list = new int[item_icon_.Length];
			list_order = new int[item_icon_.Length];

			for( int i = 0; i < item_icon_.Length; ++i )
			{
				if( in_menu_data.party_data.member[i] > 0 )
				{
					list_order[i] = count;//追加　ここで入れとくと整列後の配置になる
					CardData data = in_menu_data.card_data[count++];
					list[i] = data.base_id;
				}
				else
				{
					list[i] = -1;
				}
			}

			this.CreateCharaIcon( list );
		}

		/// <summary>
		/// Passes the tapped card's base data to the character info scene through the scene
		/// manager. next_scene_name must be set before the FSM receives "Back", because that event
		/// is what moves the scene on.
		/// </summary>
		public void PushCharaIcon( ListCharacterIcon in_icon )
		{
			// データを送ります.
			CharacterInfo.CharacterInfoData data = new CharacterInfo.CharacterInfoData();
			data.temp_card_data = in_icon.card_entity.base_;

			// シーン遷移.
			PvPMain main = Singleton<PvPMain>.instance;
			main.PlaySeSelect();
			GameSystem.scene_manager.setParamater( data );
			main.next_scene_name = "CharacterInfomation";
			main.fsm.SendEvent( "Back" );
		}
	}
	
	/// <summary>
	/// Each private handler raises the event of the same name, but only when IsAction allows it.
	/// </summary>
	public class PvPEventListener : MonoBehaviour
	{
		public event System.Action			back;
		public event System.Action			go;
		public event System.Action			to_battle;
		public event System.Action			to_gasha;
		public event System.Action			to_party;
		public event System.Action			to_chara_info00;
		public event System.Action			to_chara_info01;
		public event System.Action			to_chara_info02;
		public event System.Action			to_chara_info03;
		public event System.Action			to_chara_info04;
		public event System.Action			to_chara_info05;
		public event System.Action			medal;
		public event System.Action			mission;
		public event System.Action			rule;
		public event System.Action			rule_detail00;
		public event System.Action			rule_detail01;
		public event System.Action			rule_detail02;
		public event System.Action			rule_detail03;
		public event System.Action			medal_chara_tab;
		public event System.Action			medal_ability_tab;
		public event System.Action			medal_other_tab;
		/// <summary>
		/// Unlike the other events, this one carries the chosen MedalShopLineupData to its
		/// subscribers.
		/// </summary>
		public event DifferentEventHandler	medal_exchange;
		public event System.Action			research;

		/// <summary>
		/// Returns false when the event has no subscribers, which avoids invoking a null delegate.
		/// It also returns false once a launcher or header jump has set launcher_flag_, so every
		/// button is ignored during that transition.
		/// </summary>
		private bool IsAction( object in_act )
		{
			if( in_act == null )
			{
				return false;
			}

			if( Singleton<PvPMain>.instance.launcher_flag_ )
			{
				return false;//ランチャー有効
			}

			return true;
		}

		private void Back()
		{
			if( this.IsAction(this.back) )
			{
				this.back();
			}
		}

		/// <summary>
		/// Only this handler plays a sound itself: the decide SE, and only when the event is
		/// actually raised.
		/// </summary>
		private void Go()
		{
			if( this.IsAction(this.go) )
			{
				Singleton<PvPMain>.instance.PlaySeDicide();

				this.go();
			}
		}

		private void ToBattle()
		{
			if( this.IsAction(this.to_battle) )
			{
				this.to_battle();
			}
		}

		private void ToGasha()
		{
			if( this.IsAction(this.to_gasha) )
			{
				this.to_gasha();
			}
		}

		private void ToCharaInfo00()
		{
			if( this.IsAction(this.to_chara_info00) )
			{
				this.to_chara_info00();
			}
		}

		private void ToCharaInfo01()
		{
			if( this.IsAction(this.to_chara_info01) )
			{
				this.to_chara_info01();
			}
		}

		private void ToCharaInfo02()
		{
			if( this.IsAction(this.to_chara_info02) )
			{
				this.to_chara_info02();
			}
		}

		private void ToCharaInfo03()
		{
			if( this.IsAction(this.to_chara_info03) )
			{
				this.to_chara_info03();
			}
		}

		private void ToCharaInfo04()
		{
			if( this.IsAction(this.to_chara_info04) )
			{
				this.to_chara_info04();
			}
		}

		private void ToCharaInfo05()
		{
			if( this.IsAction(this.to_chara_info05) )
			{
				this.to_chara_info05();
			}
		}

		private void ToParty()
		{
			if( this.IsAction(this.to_party) )
			{
				this.to_party();
			}
		}

		private void Medal()
		{
			if( this.IsAction(this.medal) )
			{
				this.medal();
			}
		}

		private void Mission()
		{
			if( this.IsAction(this.mission) )
			{
				this.mission();
			}
		}

		private void Rule()
		{
			if( this.IsAction(this.rule) )
			{
				this.rule();
			}
		}

		private void RuleDetail00()
		{
			if( this.IsAction(this.rule_detail00) )
			{
				this.rule_detail00();
			}
		}

		private void RuleDetail01()
		{
			if( this.IsAction(this.rule_detail01) )
			{
				this.rule_detail01();
			}
		}

		private void RuleDetail02()
		{
			if( this.IsAction(this.rule_detail02) )
			{
				this.rule_detail02();
			}
		}

		private void RuleDetail03()
		{
			if( this.IsAction(this.rule_detail03) )
			{
				this.rule_detail03();
			}
		}

		private void MedalCharaTab()
		{
			if( this.IsAction(this.medal_chara_tab) )
			{
				this.medal_chara_tab();
			}
		}

		private void MedalAbilityTab()
		{
			if( this.IsAction(this.medal_ability_tab) )
			{
				this.medal_ability_tab();
			}
		}

		private void MedalOtherTab()
		{
			if( this.IsAction(this.medal_other_tab) )
			{
				this.medal_other_tab();
			}
		}

		private void MedalExChange( MedalShopLineupData in_data )
		{
			if( this.IsAction(this.medal_exchange) )
			{
				this.medal_exchange( in_data );
			}
		}

		private void ReSearch()
		{
			if( this.IsAction(this.research) )
			{
				this.research();
			}
		}
	}
	
	public class PvPMain : SceneMain<PvPMain>
	{
		private AndroidBackKey		android_back_key_;
		/// <summary>
		/// Set to true by _pushHeaderAndLauncherEvent. While it is true, PvPEventListener drops all
		/// input.
		/// </summary>
		public bool launcher_flag_;
		public AndroidBackKey					android_back_key					{ get { return android_back_key_; } }
		private PvPEventListener	event_listener_;
		public PvPEventListener					event_listener						{ get { return event_listener_; } }
		private PlayMakerFSM		fsm_;
		public PlayMakerFSM						fsm									{ get { return fsm_; } }
		/// <summary>
		/// Default destination and state name, used unless a state action overwrites them.
		/// </summary>
		private string				next_scene_name_		= "Home";
		public string							next_scene_name						{ get { return next_scene_name_; } set { next_scene_name_ = value; } }
		private string				next_state_name_		= "Back";
		public string							next_state_name						{ get { return next_state_name_; } set { next_state_name_ = value; } }


		public PvpMenuResponse menu_data_;
		public FadeQuad popup_mask_;

		public AdventureImageObject back_ground_img_;
		public TranslationAnimation back_button_trans_anime_;
		public TranslationAnimation title_trans_anime_;
		public TranslationAnimation medal_trans_anime_;

		// バトルランク関連
		public TextMesh medal_coin_num_;
		public BattleRank top_battle_rank_;
		public PartyCharaList top_player_chara_list_;

		// ミッション関連.
		public Mission top_mission_;

		// メダル交換関連.
		public int medal_tab_index_;
		public MedalCharaItem medal_chara_item_;
		public MedalCharaList medal_chara_list_;
		public MedalAbilityItem medal_ability_item_;
		public MedalAbilityList medal_ability_list_;
		public MedalOtherItem medal_other_item_;
		public MedalOtherList medal_other_list_;
		public int medal_shop_id_;
		public string medal_error_text_;

		// 対戦相手探し関連.
		public PvpFindBattleRivalResponse search_data_;
		public int search_user_id_;

		// 結果.
		public PvpBattleResultResponse result_data_;

		// ポップアップ.
		[SerializeField] private RecoverPopupMain recover_popup_main_;

		[SerializeField] private GameObject guard_collider_;
		public GameObject guard_collider						{ get { return guard_collider_; } }

		public WebViewControl webview_control_;
        /// <summary>
        /// X-position threshold for the back button. AndroidBack replays the button's animation
        /// only when the button is at or right of this value.
        /// </summary>
        public float             BACK_DISPLAY_OUT=-500.0f;
		
		// ルールフラグ.
		public bool is_display_rule_;

		/// <summary>
		/// When true, Init leaves the current BGM playing. ResultConnectionState sets it after
		/// starting the BGM, and SearchBattleConnectionState clears it when heading to battle.
		/// </summary>
		public bool bgm_pvp_flag = false;

		/// <summary>
		/// 終了処理.
		/// </summary>
		void OnDestroy()
		{
			// Any popup left open is closed before the scene's own assets are released.
			if( GameSystem.instance.popup_window != null )
			{
				GameSystem.instance.popup_window.Close();
			}

			this.back_ground_img_.Dispose();

			AssetBundleManager.Unload( "adv" );
            StopBgm();
            // The header unsubscription sits behind the launcher-controller check as well, so it
            // is skipped whenever the launcher controller is null.
            if( GameSystem.portal_manager._launcher_ctrl != null )
			{
				this.unregistLauncherEvent();
				this.unregistHeaderEvent();
			}
		}

		/// <summary>
		/// 初期化.
		/// </summary>
		public void Init()
		{
			Debug.Log( "<color=#00ff00ff><size=16>PvPMain::Init()</size></color>" );

			// All three components must sit on the same GameObject. A missing FSM leaves fsm_
			// null, and AndroidBack then returns early.
			android_back_key_		= GetComponent<AndroidBackKey>();
			event_listener_			= GetComponent<PvPEventListener>();
			fsm_					= GetComponent<PlayMakerFSM>();

			GameSystem.portal_manager.Init();
			GameSystem.scene_manager.clearParamater();
			GameSystem.scene_manager.clearNextScene();

			// These subscriptions are undone only in OnDestroy, so each extra Init call would add
			// another handler and make each button press run it again.
			this.registLauncherEvent();
			this.registHeaderEvent();

			if( !this.bgm_pvp_flag )
			{
				this.StopBgm();
				this.PlayBgm();
			}

			// menu_data_ must already be assigned, because InitMedalCoin reads medal_num from it.
			this.InitMedalCoin();
			this.InitMedalList();


			// The guard stays hidden until a launcher or header jump turns it on to block further
			// taps.
			guard_collider_.SetActive( false );
		}

		public void registLauncherEvent() { GameSystem.portal_manager._launcher_ctrl._push_event += this._pushLauncherButton; }
		public void unregistLauncherEvent() { GameSystem.portal_manager._launcher_ctrl._push_event -= this._pushLauncherButton; }

		public void registHeaderEvent() { GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += this._pushHeaderButton; }
		public void unregistHeaderEvent() { GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= this._pushHeaderButton; }

		private void _pushLauncherButton( string in_scene_name )
		{
			this._pushHeaderAndLauncherEvent( in_scene_name );
		}

		private void _pushHeaderButton() { this._pushHeaderAndLauncherEvent( GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name ); }

		/// <summary>
		/// Does nothing while a fade is running. Otherwise it blocks input with the guard collider,
		/// sets launcher_flag_ so listener events stop, closes both popups and requests the new
		/// scene.
		/// </summary>
		private void _pushHeaderAndLauncherEvent( string in_scene_name )
		{
			if( GameSystem.instance.fade.is_fadeing )	{ return; }
			
			guard_collider_.SetActive( true );
			
			this.PlaySeSelect();
			
			this.launcher_flag_ = true;
			this.recover_popup_main_.recover_popup_window_custom.Close();
			GameSystem.instance.popup_window.Close();
			GameSystem.scene_manager.setScene( in_scene_name, null );
		}

		/// <summary>
		/// メダル枚数初期化.
		/// </summary>
		public void InitMedalCoin()
		{
			int medal_num = 0;
			medal_num		= this.menu_data_.medal_num;
			this.medal_coin_num_.text = medal_num.ToString();
		}

		/// <summary>
		/// メダル交換リスト初期化.
		/// </summary>
		public void InitMedalList()
		{
			this.medal_chara_list_.initialize<MedalCharaItem>( this.medal_chara_item_ );
			this.medal_ability_list_.initialize<MedalAbilityItem>( this.medal_ability_item_ );
			this.medal_other_list_.initialize<MedalOtherItem>( this.medal_other_item_ );
		}

		/// <summary>
		/// A list whose item_list is null is skipped, so this can be called before any items were
		/// created.
		/// </summary>
		public void DeleteMedalList()
		{
			if( this.medal_chara_list_.item_list != null )
			{
				this.medal_chara_list_.deleteItemList();
			}

			if( this.medal_ability_list_.item_list != null )
			{
				this.medal_ability_list_.deleteItemList();
			}

			if( this.medal_other_list_.item_list != null )
			{
				this.medal_other_list_.deleteItemList();
			}
		}

		/// <summary>
		/// An empty list returns early and leaves any items already created in place. The same
		/// applies to the two methods below.
		/// </summary>
		public void CreateMedalCharaList( List<MedalCharaData> in_data_list )
		{
			if( in_data_list.Count == 0 ){ return; }
			this.medal_chara_list_.createItemList( in_data_list );
		}

		public void CreateMedalAbilityList( List<MedalAbilityData> in_data_list )
		{
			if( in_data_list.Count == 0 ){ return; }
			this.medal_ability_list_.createItemList( in_data_list );
		}

		public void CreateMedalOtherList( List<MedalOtherData> in_data_list )
		{
			if( in_data_list.Count == 0 ){ return; }
			this.medal_other_list_.createItemList( in_data_list );
		}

		/// <summary>
		/// ミッション初期化.
		/// </summary>
		public void InitTopMission()
		{
			// Resets exactly four mission slots to kNone.
			for( int i = 0; i < 4; ++i )
			{
				this.top_mission_.SetJudge( i, Mission.JudgeType.kNone );
			}
		}

		/// <summary>
		/// The label shows the exp still needed, next_exp minus exp. The gauge shows the ratio
		/// exp/next_exp. Example: exp 30 and next_exp 120 give the text "90" and a gauge of 0.25.
		/// </summary>
		public void InitBattleRank( PvpRankData rank_data )
		{
			float before_exp = rank_data.exp;
			float after_exp = rank_data.next_exp;
			this.top_battle_rank_.rank_.text = rank_data.rank.ToString();
			this.top_battle_rank_.next_exp_.text = ( after_exp - before_exp ).ToString();
			float now;
			// A next_exp of 0 fills the gauge completely instead of dividing by zero.
			if( rank_data.next_exp == 0 )
			{
				now = 1;
			}
			else
			{
				now = before_exp / after_exp;
				now = Mathf.Abs( now );
			}
			this.top_battle_rank_.gauge_.now = now;
		}

		/// <summary>
		/// 「戦隊」リストを初期化
		/// </summary>
		public void InitPartyList()
		{
			this.top_player_chara_list_.CreateCharaIcon( this.menu_data_ );
		}

		public void AndroidBack()
		{
			if( fsm_ == null )
			{
				return;
			}

			// With a popup open, the key closes it, and the select SE plays only if the popup has
			// a button0.
			if( GameSystem.instance.popup_window.enabled )
			{
				// ポップアップ画面の閉じる処理がされている.
				if( GameObject.Find( "PopupWindow/window/button_list/button0" ) != null )
				{
					this.PlaySeSelect();
				}

				GameSystem.instance.popup_window.Close();
			}
            else
            {
                // With no popup open, the back button animation plays only while the button's x is
                // at or above BACK_DISPLAY_OUT.
                if(back_button_trans_anime_.transform.position.x>=BACK_DISPLAY_OUT)
                {
                    back_button_trans_anime_.play();
                }
            }

			// "Back" is sent in both branches, so the FSM always receives it.
			this.fsm_.SendEvent("Back");
		}

		public void PlayBgm()
		{
			// Plays the first entry of bgm_list_, which therefore must not be empty.
			this.playBgm( this.bgm_list_[0].name );
		}
		public void StopBgm()
		{
			this.stopBgm();
		}
		public void PlaySeSelect()
		{
			this.playSe( "select" );
		}
		public void PlaySeDicide()
		{
			this.playSe( "dicide" );
		}
		public void PlaySeCancel()
		{
			this.playSe( "cancel" );
		}
		public void PlaySeRankUp()
		{
			this.playSe( "turn_change" );
		}

		/// <summary>
		/// Logs the event name, then forwards it to the FSM.
		/// </summary>
		public void sendEvent( string in_event_name )
		{
			Debug.Log( "----- " + in_event_name + " -----" );
			this.fsm_.SendEvent( in_event_name );
		}
	}
}
