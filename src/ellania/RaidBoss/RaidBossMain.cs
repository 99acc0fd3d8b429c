/*
 * Drives the raid boss scene. It keeps the Inspector-wired views and the state gathered along the
 * raid flow (chosen boss, helper, helper lists, spirit amount, restoration data) and exposes it
 * through properties and get/set pairs. Input handlers mostly play a sound, often raise hit_mask_,
 * and pass control on by sending events to main_fsm_ or its PartySelect, ReliefSelect,
 * FriendSelect and SpiritRecoverSelect sub-FSMs. The party-setting, battle-piece and
 * character-info exits store a RaidRestorationData for the scene they open. Awake subscribes the
 * portal launcher and header click handlers, initializes both lists and gathers the launcher
 * colliders; OnDestroy removes the handlers and disposes the party's asset bundles.
 */
using UnityEngine;
using System.Collections.Generic;
using ellania;
using ellania.Portal;
using ellania.Map;
using System;
using System.Linq;
using ellania.Setting;
using ellania.RecoverPopup;

namespace ellania.RaidBoss
{
	public class RaidBossMain : SceneMain<RaidBossMain>
	{
		/// <summary>
		/// Index into user_data.time_recover that isSpiritEnough reads as the current spirit value.
		/// </summary>
		public const int RECOVER_SPIRIT = 1;

        #region SerializeField
		// PlayMakerFSM
		[SerializeField]
		private PlayMakerFSM main_fsm_;
		// RaidIconController
		[SerializeField]
		private RaidIconController raid_icon_ctl_;
		// RaidBossItemのMasterObject
		[SerializeField]
		private RaidBossItem master_object_;
		// Mapで使ってるFriendItemのMasterObject
		[SerializeField]
		private FriendItem friend_object_;
		// レイドボスリスト
		[SerializeField]
		private RaidBossList raid_boss_list_;
		// レイド支援リスト
		[SerializeField]
		private FriendList friend_list_;
		// ポップアップウィンドウ
		[SerializeField]
		private RaidPopUpWindow popup_window_;
		// レイドボスのリストのAreaのTransform
		// スクロールのめり込み判定の為
		[SerializeField]
		private Transform raid_boss_area_;
		// レイド戦情報ウィンドウ
		[SerializeField]
		private RaidInfomationWindow raid_info_window_;
		// パーティーリスト
		[SerializeField]
		private MapParty party_; 
		[SerializeField]
		// 戻るボタンの当たり判定
		private tk2dUIItem back_button_;
		// レイド支援の際に使用するRaidBossItem
		[SerializeField]
		private RaidBossItem relief_boss_item_;
		// レイド支援ウィンドウに表示するRaidBossItem
		[SerializeField]
		private RaidBossItem popup_boss_item_;
		/// <summary>
		/// Boss item shown beside the party; setPartyRaidItem fills it.
		/// </summary>
		[SerializeField]
		private RaidBossItem party_boss_item_;
		// レイド支援ウィンドウに表示するTextMesh
		[SerializeField]
		private TextMesh raid_boss_list_num_;
		// レイド情報ウィンドウ _ 調査カウンター
		[SerializeField]
		private TextMesh discovery_counter_;
		// レイド情報ウィンドウ _ 撃破カウンター
		[SerializeField]
		private TextMesh destory_counter_;
		// レイド支援リストのObject
		[SerializeField]
		private GameObject relief_;

		/// <summary>
		/// Reward labels filled by setRaidResult: the total is always set, discovery and
		/// participation when friend_help_flag is not 1, and center when it is 1.
		/// </summary>
		[SerializeField]
		private TextMesh total_reward_num_;
		[SerializeField]
		private TextMesh discovery_reward_num_;
		[SerializeField]
		private TextMesh participation_reward_num_;
		[SerializeField]
		private TextMesh center_reward_num_;
		/// <summary>
		/// Damage rows for the result screen. Slot 0 takes the remaining damage under
		/// participant_name, and slots 1 onward hold the helpers in reward order, so setRaidResult
		/// needs at least helper count plus one entries.
		/// </summary>
		[SerializeField]
		private List<TextMesh> participant_list_ = new List<TextMesh>();
		[SerializeField]
		private List<TextMesh> raid_info_participant_list_ = new List<TextMesh>();

		/// <summary>
		/// setRaidResult shows discovery and participation when friend_help_flag is not 1, and
		/// shows only center_discovery when it is 1.
		/// </summary>
		[SerializeField]
		private GameObject discovery_object_;
		[SerializeField]
		private GameObject participation_object_;
		[SerializeField]
		private GameObject center_discovery_object_;

		/// <summary>
		/// Slide animations; setPoint(0) returns one to its first point, as endRaidBossList does
		/// for several of them.
		/// </summary>
		[SerializeField]
		private PointMoveAnimation raid_list_move_;
		[SerializeField]
		private PointMoveAnimation friend_list_move_;
		[SerializeField]
		private PointMoveAnimation party_move_;
		[SerializeField]
		private PointMoveAnimation title_move_;
		[SerializeField]
		private PointMoveAnimation party_cost_move_;
		[SerializeField]
		private PointMoveAnimation back_button_move_;
		[SerializeField]
		private PointMoveAnimation raid_baner_move_;
		[SerializeField]
		private PointMoveAnimation raid_limit_list_move_;

		[SerializeField]
		private RaidBossLimitSelectWindow limit_select_window_;

		[SerializeField]
		// フレンドリストのScrollableArea
		private tk2dUIScrollableArea frined_list_scrollable_area_;

		[SerializeField]
		// 支援リストのScrollBar
		private tk2dUIScrollbar friend_list_scrollbar_;

		[SerializeField]
		// 支援リストのScrollBarのスライド部分
		private tk2dSlicedSprite friend_list_slide_sprite_;

		[SerializeField]
		// 報酬表示用RaidBossItem
		private RaidBossItem result_raid_item_;

		[SerializeField]
		// 報酬獲得枠の通知マーク
		private tk2dSprite reward_notice_sprite_;
		[SerializeField]
		// タイトルパネルのスプライト
		private tk2dSprite title_sprite_;

		[SerializeField]
		// Androidの戻る処理クラス
		private AndroidBackKey android_back_key_;

		[SerializeField]
		// フェードアウト用クワッド
		private FadeQuad raid_fade_;
		/// <summary>
		/// Blocker toggled by setEnableWindowHitMask; many handlers turn it on before sending an
		/// FSM event.
		/// </summary>
		[SerializeField]
		private GameObject hit_mask_;
		[SerializeField]
		private RecoverPopupMain recover_popup_main_;
		[SerializeField]
		private RaidLimitList raid_limit_list_;
		[SerializeField]
		private RaidPursuitButtonContrller pursuit_button_contrller_;
		[SerializeField]
		GameObject none_participant_;

		[SerializeField]
        // 参戦条件データ(参考データ)
        SortieLimitData sortie_limit_data_;

		[SerializeField]
		CharacterAssetBundleController character_asset_bundle_controller_;
		
		[SerializeField]
		// デバッグ用参戦条件情報
		private RaidLimitInfo debug_limit_info_;
		[SerializeField]
		// デバッグ用デバッグ参戦条件情報使用フラグ
		private bool debug_limit_select_;
		#endregion


		#region メンバ変数
		// 選択されたレイドボスデータ
		private RaidBossData select_raid_boss_data_ = new RaidBossData();

		private RaidBossData reward_raid_boss_data_ = new RaidBossData();

		// レイドボスデータリスト
		private List<RaidBossData> raid_boss_data_list_ = new List<RaidBossData>();

		// 選択された支援者データ
		private FriendData select_helper_data_ = new FriendData();

		// 支援者リスト
		private List<FriendData> relief_data_list_ = new List<FriendData>();

		// リストア用データ
		private RaidRestorationData raid_restoration_data_ = new RaidRestorationData();

		// レイド日制スピリット回復用リスト
		List<ItemData> spirit_recover_data_list_ = new List<ItemData>();

		// 選択されたアイテム
		private ItemItem select_item_;

		// 選択されたレイド用スピリット回復アイテムのデータ
		private ItemData select_recover_item_data_;

		// シーン遷移時に受け渡すデータ 
		private object set_scene_data_;

		// レイドイベントデータ
		RaidEventData raid_event_data_ = new RaidEventData();

		// 選択したスピリット数
		private int select_spirit_num_;

		// 支援者データのリスト
		List<FriendData> helper_data_list_ = new List<FriendData>();

		// 参戦条件タイプ
		private int limit_type_;

		// 参戦条件の選択
		private int limit_select_;

		// レイド報酬
		RaidRewardData raid_reward_data_ = new RaidRewardData();

		// 追撃指示
		SupportAttackData support_attack_data_ = new SupportAttackData();

		// Menu遷移時に有効にする当たり判定
		private List<BoxCollider2D> launcher_collider_list_ = new List<BoxCollider2D>();

		// EventStart時の時間
		// 残り時間表示に使ってる
		private long start_time_;
		#endregion

		#region プロパティ
		public PlayMakerFSM main_fsm{
			get{ return this.main_fsm_; }
		}

		public RaidBossList raid_boss_list{
			get{ return this.raid_boss_list_; }
		}
		public FriendList friend_list{
			get{ return this.friend_list_; }
		}

		public RaidPopUpWindow popup_window{
			get{ return this.popup_window_; }
		}

		public GameObject relief{
			get{ return this.relief_; }
		}

		public RaidInfomationWindow raid_info_window{
			get{ return raid_info_window_; }
		}

		public Transform raid_boss_area{
			get{ return raid_boss_area_; }
		}

		/// <summary>
		/// Set to Map in Awake, and to Setting or BattlePiece just before PartySet is sent.
		/// </summary>
		public string next_scene_name{
			get; set;
		}

		public tk2dUIItem back_button{
			get{ return back_button_; }
		}


		public RaidBossItem relief_boss_item{
			get{ return relief_boss_item_; }
		}

		public RaidBossItem popup_boss_item{
			get{ return this.popup_boss_item_; }
		}

		public TextMesh raid_boss_list_num{
			get{ return this.raid_boss_list_num_; }
		}

		public RaidRestorationData raid_restoration_data{
			get{ return this.raid_restoration_data_; }
			set{ this.raid_restoration_data_ = value; }
		}

		public List<TextMesh> participant_list{
			get{ return participant_list_; }
		}

		public MapParty party{
			get{ return this.party_; }
		}

		public PointMoveAnimation raid_list_move{
			get{ return this.raid_list_move_; }
		}
		public PointMoveAnimation friend_list_move{
			get{ return this.friend_list_move_; }
		}

		public PointMoveAnimation party_move{
			get{ return this.party_move_; }
		}
		public PointMoveAnimation party_cost_move{
			get{ return this.party_cost_move_; }
		}
		public PointMoveAnimation raid_baner_move{
			get{ return this.raid_baner_move_; }
		}
		public PointMoveAnimation raid_limit_list_move{
			get{ return this.raid_limit_list_move_; }
		}
		public PointMoveAnimation back_button_move{
			get{ return this.back_button_move_; }
		}

		public int select_spirit_num{
			get{ return this.select_spirit_num_; }
			set{ this.select_spirit_num_ = value; }
		}

		public RaidBossData reward_raid_boss_data{
			get{ return this.reward_raid_boss_data_; }
			set{ this.reward_raid_boss_data_ = value; }
		}

		public RaidEventData raid_event_data{
			get{ return this.raid_event_data_; }
			set{ this.raid_event_data_ = value; }
		}

		public List<TextMesh> raid_info_participant_list{
			get{ return this.raid_info_participant_list_; }
		}

		public tk2dSprite reward_notice_sprite{
			get{ return this.reward_notice_sprite_; }
		}


		public RaidRewardData raid_reward_data{
			get{ return this.raid_reward_data_; }
			set{ this.raid_reward_data_ = value; }
		}

		public ItemItem select_item{
			get{ return this.select_item_; }
		}

		// 参戦条件タイプ
		public int limit_type{
			get{ return this.limit_type_; }
			set{ this.limit_type_ = value; }
		}
		// 参戦条件の選択
		public int limit_select{
			get{ return this.limit_select_; }
			set{ this.limit_select_ = value; }
		}
		// 追撃情報
		public SupportAttackData support_attack_data{
			get{ return this.support_attack_data_; }
			set{ this.support_attack_data_ = value; }
		}
		// レイドアイコンコントローラー
		public RaidIconController raid_icon_ctl{
			get{ return this.raid_icon_ctl_; }
		}


		public AndroidBackKey android_back_key{
			get{ return this.android_back_key_; }
		}

		public FadeQuad raid_fade{
			get{ return this.raid_fade_; }
		}

		public RaidBossItem party_boss_item{
			get{ return this.party_boss_item_; }
		}

		/// <summary>
		/// Base value that raidTimeElapsed subtracts from the current time.
		/// </summary>
		public long start_time{
			get{ return this.start_time_; }
			set{ this.start_time_ = value; }
		}


		public GameObject none_participant{
			get{ return none_participant_; }
		}

		public RecoverPopupMain recover_popup_main{
			get{ return this.recover_popup_main_; }
		}

		public RaidPursuitButtonContrller pursuit_button_contrller{
			get{ return pursuit_button_contrller_; }
		}
		public SortieLimitData sortie_limit_data{
			get{ return this.sortie_limit_data_; }
		}

		/// <summary>
		/// Holds the SettingData built by _changeFomationScene; it is null until that method runs.
		/// </summary>
		public object set_scene_data{
			get{ return this.set_scene_data_; }
		}

		public RaidLimitInfo debug_limit_info{
			get{ return this.debug_limit_info_; }
		}
		public bool debug_limit_select{
			get{ return this.debug_limit_select_; }
		}

		public CharacterAssetBundleController character_asset_bundle_controller{
			get{ return this.character_asset_bundle_controller_; }
		}
		#endregion

		#region メソッド
		// 選択されたレイドボスを取得する
		public RaidBossData getSelectRaidBossData(){
			return select_raid_boss_data_;
		}

		// 選択されたレイドボスを設定する
		public void setSelectRaidBossData( RaidBossData in_raid_boss_data){
			select_raid_boss_data_ = in_raid_boss_data;
		}

		// レイドボスリストの取得
		public List<RaidBossData> getRaidBossDataList(){
			// Returns the live list, not a copy; createPartyRestorationData and _pushExit copy
			// helper and relief lists before storing them.
			return raid_boss_data_list_;
		}

		// レイドボスリストの設定
		public void setRaidBossDataList( List<RaidBossData> in_raid_boss_data_list ){
			// Stores the caller's list itself, so later edits made through that list show up here.
			raid_boss_data_list_ = in_raid_boss_data_list;
		}


		// レイド日制振興回復アイテムデータの取得
		public ItemData getRecoverItemData(){
			return this.select_recover_item_data_;
		}

		// レイド日制振興回復アイテムデータの設定
		public void setRecoverItemData( ItemData in_recover_item_data ){
			this.select_recover_item_data_ = in_recover_item_data;
		}


		// 支援者リストの取得
		public List<FriendData> getReliefList(){
			return relief_data_list_;
		}

		// 支援者リストの設定
		public void setReliefList( List<FriendData> in_relief_data_list ){
			relief_data_list_ = in_relief_data_list;
		}


		// 支援者リスト用データの取得
		public FriendData getSelectHelperData(){
			return select_helper_data_;
		}

		// 支援者リスト用データの設定
		public void setHelperData( FriendData in_select_helper_data){
			select_helper_data_ = in_select_helper_data;
		}


		// 支援者データのリストの取得
		public List<FriendData> getHelperListData(){
			return helper_data_list_;
		}

		public void setHelperListData( List<FriendData> in_helper_data_list ){
			helper_data_list_ = in_helper_data_list;
		}

		// スピリット回復のリストデータを取得する
		public List<ItemData> getSpiritRecoverList(){
			return spirit_recover_data_list_;	
		}

		// スピリット回復のリストデータを設定する
		public void setSpiritRecoverList( List<ItemData> in_spirit_recover_data_list ){
			spirit_recover_data_list_ = in_spirit_recover_data_list;
		}

		// パーティーに表示するレイドボスの設定
		public void setPartyRaidItem( RaidBossData in_raid_boss_data ){
			party_boss_item_.setItem(in_raid_boss_data);
		}


		// 支援者リストを削除
		public void deleteReliefList(){
			// Skips deletion when the relief list was never built.
			if( this.friend_list_.item_list != null ){
				this.friend_list_.deleteItemList();				
			}
		}

		// レイドボスリストを作成
		public void createRaidBossList( List<RaidBossData> in_raid_boss_data_list ){
			this.raid_boss_list_.gameObject.SetActive(true);
			// レイドボスリストの作成
			this.raid_boss_list_.createItemList( in_raid_boss_data_list );
			// Scrolling stays off while item hit areas are gathered and enabled, and is turned
			// back on at the end.
			this.raid_boss_list_.scrollable_area.enabled = false;

            Transform parent = raid_boss_area_;
            // Each child of raid_boss_area_ must have a child named Item carrying a tk2dUIItem;
            // otherwise FindChild returns null and the GetComponent call throws.
            for (int i = 0; i < parent.childCount; ++i)
            {
                this.raid_boss_list_.ui_item_list.Add(parent.GetChild(i).FindChild("Item").GetComponent<tk2dUIItem>());
            }

            foreach (tk2dUIItem ui_item in this.raid_boss_list_.ui_item_list)
            {
                ui_item.enabled = true;
            }
			this.raid_boss_list_.scrollable_area.enabled = true;
		}

		// レイドボスリストを削除する
		public void deleteRaidList(){
			// Returns early for a missing or empty list, so deleteItemList runs only when items
			// exist.
			if( this.raid_boss_list_.item_list == null ) return;
			if( this.raid_boss_list_.item_list.Count <= 0 ) return;
			this.raid_boss_list_.deleteItemList();
		}

		// 支援者リストを作成する
		public void createReliefList( List<FriendData> in_relief_data_list ){

			// Keeps the given list as relief_data_list_, so getReliefList returns it afterwards.
			relief_data_list_ = in_relief_data_list;
			// Relief layout: 545 visible height, content top at y 330 and scrollbar at y -125.
			// createFriendList uses 780, 500 and 40 for the same friend_list_, so the call must
			// match the mode being shown.
			frined_list_scrollable_area_.VisibleAreaLength = 545.0f;
			friend_list_.transform.GetChild(0).transform.localPosition = new Vector3( 0.0f, 330.0f, 0.0f);

			// Slide sprite height follows the scrollbar length plus a 10-unit margin (14 in
			// createFriendList); its width is kept.
			friend_list_slide_sprite_.dimensions = new Vector2( friend_list_slide_sprite_.dimensions.x, friend_list_scrollbar_.scrollBarLength + 10.0f );
			friend_list_scrollbar_.transform.localPosition = new Vector3( 314.0f, -125.0f, -5.0f );

			this.friend_list_.createItemList(relief_data_list_);
			// Every item's BoxCollider2D is turned off, so entries in the relief list take no
			// touches.
			foreach( KeyValuePair<FriendData, Transform> pair in friend_list_.item_object_list ){
				pair.Value.GetComponent<BoxCollider2D>().enabled = false;
			}

			// The Scrollbar child must hold a ScrollbarResize. Its length is set to the same 545
			// as the visible area, then resized against the scrollable area.
			ellania.Menu.ScrollbarResize scroll_bar_resize = friend_list_.transform.FindChild("Scrollbar").GetComponent<ellania.Menu.ScrollbarResize>();
			scroll_bar_resize.setScrollbarLength( 545 );
			scroll_bar_resize.ResizeScrollBar( this.frined_list_scrollable_area_ );
			// relief_ is shown only after the list is built and laid out.
			relief.SetActive(true);
		}

		public void createFriendList(List<FriendData> in_friend_list){
			frined_list_scrollable_area_.VisibleAreaLength = 780.0f;
			friend_list_.transform.GetChild(0).transform.localPosition = new Vector3( 0.0f, 500.0f, 0.0f);

			friend_list_slide_sprite_.dimensions = new Vector2( friend_list_slide_sprite_.dimensions.x, friend_list_scrollbar_.scrollBarLength + 14.0f );
			friend_list_scrollbar_.transform.localPosition = new Vector3( 314.0f, 40.0f, -5.0f );

			// Unlike createReliefList, this resets the list's own position and leaves item
			// colliders as built. It does not store the list or show relief_, and it sets the
			// scrollbar length without resizing it.
			friend_list_.transform.localPosition = Vector3.zero;
			friend_list_.createItemList( in_friend_list );

			friend_list_.transform.FindChild("Scrollbar").GetComponent<ellania.Menu.ScrollbarResize>().setScrollbarLength( 780 );
		}

		// 支援リストの位置を設定する
		public void setFriendListPosition( float in_position_x ){
			// Moves the list's parent, not the list itself, along x; z is fixed at -10.
			friend_list_.transform.parent.localPosition = new Vector3( in_position_x, 0.0f, -10.0f );
		}


		// ポップアップウィンドウを閉じる
		public void closeWindow(){
			popup_window_.close();	
		}

		// レイドボスリストの戻る処理
		public void endRaidBossList(){
			// Returns the banner, info window, limit list and pursuit button to point 0 before the
			// FSM reopens the list.
			this.raid_baner_move_.setPoint(0);
			this.raid_info_window_.info_move.setPoint(0);
			this.raid_limit_list_move_.setPoint(0);
			this.pursuit_button_contrller_.pursuit_button_move.setPoint(0);

			this.main_fsm_.SendEvent("Open");
		}

		// レイドボス逃走時の処理
		public void raidBossEscapePopup(){
			this.main_fsm_.SendEvent("Escape");
		}

		public void openRaidLimitSelectWindow( RaidBossLimitSelectWindow.WindowType in_window_type, string in_title, string in_message, List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> in_list ){
			this.limit_select_window_.openPopupWindow( in_window_type, in_title, in_message, in_list );
		}

		public void closeRaidLimitSelectWindow(){
			limit_select_window_.Close();
		}

		// 参戦条件を満たしていない時のメッセージを取得
		public string getNoLimitMessage(int in_limit_type, int in_limit_list_id ){
			return limit_select_window_.getNoSelectLimitMessage( in_limit_type, in_limit_list_id );
		}

		// 学年選択
		public void setSelectSchoolText(int in_academy ){
			limit_select_window_.setSelectSchoolText( in_academy );
		}

		// 性別選択
		public void setSelectGengerText(int in_gender ){
			limit_select_window_.setSelectGengerText( in_gender );
		}

		public bool isPopupWindowOpen(){
			// Reports only the limit select window; popup_window_ is not checked.
			if( this.limit_select_window_.gameObject.activeSelf ){
				return true;
			}
			return false;
		}

		// 選択ボタンの表示位置の設定
		public void setSchoolButtonPosition( int[] limit_list ){	
			// Sorts a copy in ascending order, leaving the caller's array untouched, then moves
			// every 2 to the front. For example, {3, 2, 1} sorts to 1, 2, 3 and ends as 2, 1, 3.
			List<int> buf_list = new List<int>( limit_list );
			buf_list.Sort( 
				(x, y) => {
					if( x == y ) return 0;
					else if( x > y ) return 1;
					else return -1;
				}
			);

			List<int> buf_limit_list = new List<int>();

			foreach( int limit_select in buf_list ){
				if( limit_select != 2 ){
					buf_limit_list.Add( limit_select );
				} else  {
					buf_limit_list.Insert( 0, limit_select );
				}
			}

			limit_select_window_.setSchoolButtonPosition( buf_limit_list.ToArray() );
		}

		// 選択ボタンの表示を標準位置に戻す
		public void schoolButtonPositionDefault(){
			limit_select_window_.schoolButtonPositionDefault();
		}



		// スピリットがあるか判定
		public bool isSpiritEnough( int in_spirit_num ){
			// True when the spirit value at index RECOVER_SPIRIT is at least the requested amount;
			// a request of 0 passes whenever that value is not negative.
			if( GameSystem.instance.game_data.user_data.time_recover[RECOVER_SPIRIT].val >= in_spirit_num ){
				return true;
			}
			return	false;
		}

		// ポップアップウィンドウに表示する情報を設定する
		public void discoveryDestoryInfomation( int discovery, int destory ){
			// The discovery count is wrapped in a color tag ahead of the reward text, while the
			// destroy count is shown as a bare number.
			discovery_counter_.text =  "<color=#e64600>" + discovery.ToString() + "</color>体撃破で報酬GET!";
			destory_counter_.text = destory.ToString();
		}

        /// <summary>
        /// The three reward groups are reset to the non-helped layout first, so an earlier helped
        /// result does not leave center_discovery showing.
        /// </summary>
        public void setRaidResult( RaidBossData in_raid_data, RaidRewardData reward_data ){
			result_raid_item_.setItem( in_raid_data );

			discovery_object_.SetActive( true );
			participation_object_.SetActive( true );
			center_discovery_object_.SetActive( false );

			string participant_name = string.Empty;
			// A friend_help_flag of 1 shows the center layout with the entry reward only, sets the
			// item's total and names the owner in row 0. Any other value shows discovery and
			// participation rewards and names the current user.
			if( in_raid_data.friend_help_flag == 1 ){
				discovery_object_.SetActive( false );
				participation_object_.SetActive( false );
				center_discovery_object_.SetActive( true );
				result_raid_item_.setItemTotalReword( reward_data.total_coin_event_num );
				center_reward_num_.text = "×<color=" + "#e5db00" + ">" + reward_data.entry_reward_coin_event_num.ToString() + "</color>";

				participant_name = in_raid_data.owner_user_name;
			} else {
				discovery_reward_num_.text = "×<color=" + "#e5db00" + ">" + reward_data.owner_reward_coin_event_num.ToString() + "</color>";
				participation_reward_num_.text = "×<color=" + "#e5db00" + ">" + reward_data.entry_reward_coin_event_num.ToString() + "</color>";

				participant_name = GameSystem.instance.game_data.user_data.name;
			}
			total_reward_num_.text = "×" + reward_data.total_coin_event_num.ToString();

			// Helpers fill rows from 1 upward while their damage is summed.
			int participant_count = 1;
			int participant_total_damage = 0;
	        foreach( RaidHelperData raid_helper_data in reward_data.helper_list){
				participant_list_[participant_count].text = raid_helper_data.user_name + " " + "<color=" + "#f19147" + ">" + raid_helper_data.damage + "</color>" + "ダメージ";
				participant_count++;
				participant_total_damage += raid_helper_data.damage;
	        }

			// Row 0 gets max HP minus the helpers' total damage; for example, max HP 1000 with
			// helpers dealing 300 and 200 leaves 500.
			int finish_damage = in_raid_data.raid_boss_max_hp - participant_total_damage;

			participant_list_[0].text = participant_name + "<color=" + "#f19147" + ">" + finish_damage + "</color>" + "ダメージ";
		
		}

		// タイトルパネルを移動
		public void inTitlePanel( string in_title_sprit_name ){
			// The sprite is set before the panel slides to point 1. outTitlePanel slides it back
			// to 0, and isSlideTitlePanelEnd reports when the move is done.
			title_sprite_.SetSprite( in_title_sprit_name );
			title_move_.setPoint(1);
		}
		public void outTitlePanel(){
			title_move_.setPoint(0);
		}
		public bool isSlideTitlePanelEnd(){
			return title_move_.isEnd();
		}


		// コクレイ推奨度判定
		public bool isRaidSortie(){
			// 条件無し
			if( raid_event_data_.event_info.limit_type == 0 ) {
				// With no limit (type 0) the party is never flagged.
				return false;
			} else {

				// Returns true only when a limit is set and the main party fails it. Type 1 tests
				// academy, type 2 tests gender, and any other nonzero type falls through to true.
				switch( raid_event_data_.event_info.limit_type )
				{
					// 学年判定
					case 1:
						// limit_select is zero-based here, so 1 is added before the academy test;
						// limit_select 0 checks academy 1.
						if( _isAcademy( raid_event_data_.event_info.limit_select + 1 ) ){
							return false;
						}
						break;
	
					// 性別判定
					case 2:
						if( _isGender( raid_event_data_.event_info.limit_select ) ){
							return false;
						}
						break;
				}
	
			}
	


			return true;
		}

		// 経過時間を取得
		public long raidTimeElapsed(){
			// Subtracts start_time_ from TimeUtility.now() in the unit now() uses. If start_time_
			// was never set it stays 0, and the whole now() value is returned.
			return TimeUtility.now() - this.start_time_;
		}

		// ウィンドウ表示の邪魔になる当たり判定を無効
		public void setEnableWindowHitMask( bool in_enable ){
			hit_mask_.SetActive( in_enable );
		}

		// Launcher(下）のコライダー制御
		public void setLauncherEnabel( bool in_enable ){
			// Acts on the colliders gathered in Awake; each launcher child needs a BoxCollider2D,
			// since a missing one leaves a null entry here.
			foreach( BoxCollider2D pLauncherCollider in launcher_collider_list_ ){
				pLauncherCollider.enabled = in_enable;
			}
		}

		public void setRaidBossLimit( int in_limit_type , int in_limit_select, int[] limit_list)
		{
			raid_limit_list_.setLimitList( in_limit_type , in_limit_select, limit_list);
		}

		#endregion
		#region プライベートメソッド
		//ランチャークリック処理
		private void _pushLauncherButton( string in_scene_name ){
			_pushHeaderAndLauncherEvent( in_scene_name );
		}
		//ストフリクリック処理
		private void _pushHeaderButton(){
			// Leaves for the scene named by the header's strongest finals control.
			_pushHeaderAndLauncherEvent( GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name );
		}

		// ランチャーとストフリのイベントハンドル
		private void _pushHeaderAndLauncherEvent( string in_scene_name ){
			// Clicks during a fade are ignored, so one transition cannot start another.
			if( GameSystem.instance.fade.is_fadeing == false ){
				playSe ("select");
                // The FSM is stopped and the hit mask raised so no raid input runs while the scene
                // changes.
                main_fsm_.enabled = false;
                this.setEnableWindowHitMask(true);
				recover_popup_main_.recover_popup_window_custom.Close();
	            // Both handlers are removed before setScene so later clicks no longer reach this
	            // scene. OnDestroy removes them again, which has no effect on delegates already
	            // removed.
	            GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
	            GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
				GameSystem.scene_manager.setScene( in_scene_name );
			}
		}

		// pursuitButtonイベント処理
		private void _pushPursuitButton(){
			// 追撃有効でない場合は処理しない
			if( raid_event_data.is_enable_support_attack <= 0 ) return;

			this.playSe("select");
			// List item input is switched off before the Pursuit event.
			this.raid_boss_list_.setActiveUiItemList( false );
			main_fsm_.Fsm.Event("Pursuit");
		}

		// パーティーセレクトシーンの処理
		private void _touchDisplay(){
			playSe ("select");
			// Sends NoSortie to the PartySelect sub-FSM, not the main FSM.
			main_fsm_.Fsm.GetSubFsm("PartySelect").Event("NoSortie");
		}
		private void _pushSortieButton(){
			playSe ("dicide");
			this.setEnableWindowHitMask( true );
			// The launcher panel is disabled as well as the hit mask before Sortie.
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
			main_fsm_.Fsm.GetSubFsm("PartySelect").Event("Sortie");
		}

		// 支援一括抽選
		private void _pushSearchRelief(){
			playSe("select");
			this.setEnableWindowHitMask( true );
			main_fsm_.Fsm.GetSubFsm("ReliefSelect").Event("Search");
		}
		private void _pushReliefSelect(){
			playSe("select");
			this.setEnableWindowHitMask( true );
			main_fsm_.Fsm.GetSubFsm("ReliefSelect").Event("FINISHED");
		}

		// パーティー編成シーンの処理
		private void _changeFomationScene(){
			playSe ("select");
			this.setEnableWindowHitMask( true );

			// Snapshots boss, helper, helper list and spirit count before leaving, so RaidBoss can
			// be restored on return.
			this.raid_restoration_data_ = createPartyRestorationData();

			// Passes the main party index and the event's limit type and selection to the Setting
			// scene through set_scene_data_.
			SettingData temp_setting_data = new SettingData();
			temp_setting_data.current_member_index_ = this.party_.main_party_index;
			temp_setting_data.limit_type_ = raid_event_data_.event_info.limit_type;
			temp_setting_data.limit_select_ = raid_event_data_.event_info.limit_select;
			this.set_scene_data_ = temp_setting_data;

			SceneManager scene_mane = GameSystem.scene_manager;
			// Registers RaidBoss with the restoration data as the scene to come back to. This
			// method does not call setScene; it sends PartySet.
			scene_mane.setNextScene( "RaidBoss", raid_restoration_data );
			this.next_scene_name = "Setting";
			main_fsm_.SendEvent("PartySet");
		}
		
		private void _battlePieceSettingScene(){
			playSe ("select");
			this.setEnableWindowHitMask( true );

			// Takes the same snapshot as _changeFomationScene, but hands it over with
			// setParamater, without a return scene or SettingData.
			this.raid_restoration_data_ = createPartyRestorationData();

			SceneManager scene_mane = GameSystem.scene_manager;
			scene_mane.setParamater(raid_restoration_data);
			this.next_scene_name = "BattlePiece";
			main_fsm_.SendEvent("PartySet");
		}


		// 脱出ボタンのイベントハンドル
		private void _pushExit( FriendItem in_friend_item ){
			playSe ("select");
			this.setEnableWindowHitMask( true );


			SceneManager scene_mane = GameSystem.scene_manager;
			// Writes through RaidBossMain.instance rather than this. The helper and relief lists
			// are copied into new lists, so later changes to the originals do not alter the stored
			// data.
			RaidBossMain pRaidMain = RaidBossMain.instance;
			pRaidMain.raid_restoration_data_.select_raid_boss_data_ = getSelectRaidBossData();
			// The helper comes from the tapped item, not from friend_list_.current_friend_data as
			// in createPartyRestorationData.
			pRaidMain.raid_restoration_data_.helper_data_ = in_friend_item.getFriendData();
			pRaidMain.raid_restoration_data_.helper_data_list_ = new List<FriendData>( getHelperListData() );
			pRaidMain.raid_restoration_data_.relief_data_list_ = new List<FriendData>( getReliefList() );

			// Opens the character info scene in FriendView for the helper's card, with the
			// restoration data as prev_param; RaidBoss is registered first as the scene to return
			// to.
			ellania.CharacterInfo.CharacterInfoData character_info_data = new ellania.CharacterInfo.CharacterInfoData();
			character_info_data.mode = ellania.CharacterInfo.CharacterInfoData.Mode.FriendView;
			CardData temp_card = in_friend_item.getFriendData().card;
			character_info_data.temp_card_data = temp_card;
			character_info_data.prev_param = pRaidMain.raid_restoration_data_;
			
			scene_mane.setNextScene( "RaidBoss");
			scene_mane.setScene( "CharacterInfomation", character_info_data );

		}

		// 選択された支援者の情報表示に移行
		private void _pushFriendItem( FriendItem in_friend_item){
			playSe("select");
			this.setEnableWindowHitMask( true );
			// The tapped helper is stored on the list before Select is sent to FriendSelect.
			friend_list_.current_friend_data = in_friend_item.getFriendData();
			main_fsm_.Fsm.GetSubFsm("FriendSelect").Event("Select");
		}

		// 閉じるボタンを押した時のイベント処理
		private void _pushCloseButton(){
			main_fsm_.SendEvent("Close");
		}
		#endregion
		#region 小物メソッド
		// RestorationDataを作成する
		private RaidRestorationData createPartyRestorationData(){
			// Builds a kParty snapshot. The helper list is copied into a new List, and the spirit
			// count is taken as it stands now.
			return new RaidRestorationData(){
				type_	= RaidRestorationData.RestorationType.kParty,
				select_raid_boss_data_	= this.getSelectRaidBossData(),
				helper_data_	= friend_list_.current_friend_data,
				helper_data_list_ = new List<FriendData>( this.getHelperListData() ),
				select_spirit_num_ = select_spirit_num_
			}; 
		}

		// パーティーが指定した学年の参戦条件を満たすか判定
		private bool _isAcademy(int in_academy){
			// Checks the member list of the party at main_party_index, so party_data_list must
			// hold that index.
			return LimitBattleUtility.IsBattleSortieOK( LimitBattleUtility.LimitBattleType.ACADEMY, in_academy, party_.party_data_list[ party_.main_party_index ].member);
		}

		// パーティーが指定した性別の参戦条件を満たすか判定
		private bool _isGender(int in_gender){
			return LimitBattleUtility.IsBattleSortieOK( LimitBattleUtility.LimitBattleType.GENDER, in_gender, party_.party_data_list[ party_.main_party_index ].member);
		}
		#endregion

		
		#region その他

		// シーン遷移のイベント
        private void sendEventParty(string in_event_name)
        {
			// Always sends Change to PartySelect, whatever event name is passed.
			main_fsm_.Fsm.GetSubFsm("PartySelect").Event("Change");
        }


		// スピリット回復のmessageメソッド(FsmのSpiritRecoverListから呼ばれてる)
		private void _pushItemButton( ItemItem in_item_item ){
			// Keeps the tapped item in select_item_ before ToUse is sent, so it can be read
			// through select_item.
			playSe("select");
			this.select_item_ = in_item_item;
			main_fsm_.Fsm.GetSubFsm( "SpiritRecoverSelect" ).Event("ToUse");
		}

        // SendEvent（メモ）
		private void sendEvent( string in_event_name ) {
			// Logs the event name, then sends it to the main FSM.
			Debug.Log("----- " + in_event_name + " -----");
			main_fsm_.SendEvent( in_event_name );
		}

		/// <summary>
		/// The portal is initialized and both click handlers subscribed here; OnDestroy undoes the
		/// subscriptions. The fade quad starts fully opaque, both lists get their master objects,
		/// the relief list starts hidden and the default next scene is Map.
		/// </summary>
		void Awake(){
            // ポータルコントローラーの取得
            PortalManager portalManager = GameSystem.portal_manager;
			// ポータルの初期化
			portalManager.Init();
            // ランチャークリックハンドル追加
            portalManager._launcher_ctrl._push_event += _pushLauncherButton;
            // ストフリクリックハンドル追加
            portalManager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;

			raid_fade_.SetAlpha( 1.0f );

			this.raid_boss_list_.initialize<RaidBossItem>(master_object_);
			this.friend_list_.initialize<FriendItem>(friend_object_);
			
			stopBgm();
			playBgm(0);
			relief.SetActive(false);	
			next_scene_name = "Map";

			// Gathers one collider per launcher child, in child order, for setLauncherEnabel.
			for( int i = 0; i < portalManager._launcher_ctrl.transform.childCount; ++i ){
				launcher_collider_list_.Add( portalManager._launcher_ctrl.transform.GetChild(i).GetComponent<BoxCollider2D>() );
			}
		}

		void OnDestroy(){
            PortalManager portalManager = GameSystem.portal_manager;
            // クリックハンドル破棄
            if( portalManager._launcher_ctrl != null ){
                portalManager._launcher_ctrl._push_event -= _pushLauncherButton;
            }
            if( portalManager._header_ctrl != null ){
                portalManager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
            }

            // Disposes every asset bundle still held by the party before the BGM stops.
            foreach( KeyValuePair<int, AssetBundleInterface> pair in party_.asset_bundles)
            {
            	pair.Value.Dispose();	// ディレイ削除に対応

            }

            stopBgm();
		}

		#endregion
		}
}
