/*
 * Drives the boss information scene and the boss level list that leads into it. BossInfoMain holds
 * the scene's panels and selection flags, and waits for GameSystem to finish initializing. It then
 * enables its PlayMaker state machine and hooks the shared launcher and header buttons. initialize
 * supplies the battle data, ranking list and quest ID that the quest lookups and the new-score
 * check read. Each push handler checks is_launcher_push and the open selection flags, copies the
 * screen's state into recovery_data_ and hands it to the scene manager. BossLevelList builds one
 * BossLevelItem per quest from BossSelectMain's area menu, slides the rows in and out with
 * staggered point moves, and turns a tapped row into cached rank, quest and AP values.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Boss {
	/// <summary>
	/// ボス選択メインの管理クラス
	/// </summary>
	public class BossInfoMain : SceneMain<BossInfoMain> {

		/// <summary>Indexes into the scene's BGM list, for playBgm(int).</summary>
		public static class BGM_ID {
			/// <summary>
			/// Index 0 of the BGM list, the only ID defined here.
			/// </summary>
			public const int MENU = 0;
		}

		#region フィールド変数 ----------------------------------

		/// <summary>状態遷移のはコンポーネント</summary>
		[SerializeField] private PlayMakerFSM				main_fsm_ = null;
		/// <summary>戻るボタンの管理クラス</summary>
		[SerializeField] private BossBackButton				back_button_ = null;
		/// <summary>メニュータイトルの管理クラス</summary>
		[SerializeField] private BossMenuTitle 				menu_title_ = null;
		/// <summary>ヘルパー一覧管理クラス</summary>
		[SerializeField] private ellania.Map.FriendList		friend_list_ = null;
		/// <summary>ヘルパーの管理クラス</summary>
		[SerializeField] private BossInfoFriendMenu			friend_menu_ = null;
		/// <summary>ヘルパー一覧の基本アイテム</summary>
		[SerializeField] private ellania.Map.FriendItem		friend_spawn_item_ = null;
		/// <summary>パーティーの管理クラス</summary>
		[SerializeField] private BossInfoPartyMenu			party_menu_ = null;
		/// <summary>ヘルパー・パーティー決定ボタン</summary>
		[SerializeField] private ellania.Setting.PartyButtonGroup party_button_group_ = null;
		/// <summary>Androidの[戻る]ボタン</summary>
		[SerializeField] private AndroidBackKey				android_back_key_ = null;
		/// <summary>アイテム使用ポップアップ</summary>
		[SerializeField] private BossInfoItemPopup			item_popup_ = null;

		/// <summary>検索結果の管理クラス</summary>
		[SerializeField] private BossInfoResultMenu			result_menu_ = null;
		/// <summary>情報の管理クラス</summary>
		[SerializeField] private BossInfoMenu				info_menu_ = null;

		/// <summary>シーン復帰用情報</summary>
		[SerializeField] public BossSystemRecoveryData		recovery_data_ = new BossSystemRecoveryData();

		/// <summary>選択したヘルパーのデータ</summary>
		private FriendData									friend_data_ = null;
		/// <summary>これまでに倒したBossのデータ</summary>
		private BossBattleData								battle_data_ = null;
		/// <summary>ランキングデータ</summary>
		private List<BossBattleRankingData>					ranking_list_ = null;
		/// <summary>選択しているクエストID</summary>
		private int											current_quest_id_ = 0;
		/// <summary>アイテム数</summary>
		private int											item_count_ = 0;
		/// <summary>選択済みフラグ（選択失敗したらfalseのまま）</summary>
		private bool										is_entry_ = false;
		/// <summary>ボス選択に戻るフラグ</summary>
		private bool										is_helper_end_ = false;
		/// <summary>ヘルパー選択フラグ</summary>
		private bool										is_helper_select_ = false;
		/// <summary>ボス選択ボタンを押したらtrueに変更</summary>
		private bool										is_party_end_ = false;
		/// <summary>ボス選択に戻る</summary>
		private bool										is_party_select_ = false;
		/// <summary>ランチャーが押せるかどうか</summary>
		private bool										is_launcher_ = false;
		/// <summary>ランチャーボタンを押せるかどうか</summary>
		private bool										is_launcher_push_ = false;
		/// <summary>編成画面フラグ</summary>
		private bool										is_edit_select_ = false;
		/// <summary>バトルピース選択フラグ</summary>
		private bool										is_battle_piece_select_ = false;
		/// <summary>アイテムフラグ</summary>
		private bool										is_item_selct_ = false;
		/// <summary>helper情報フラグ</summary>
		private bool										is_chara_info_ = false;

		/// <summary>ヘルパーfalse可フラグ</summary>
		private bool										is_helper_ = true;

		#endregion ----------------------------------

		#region プロパティ ----------------------------------

		/// <summary>ランチャー表示</summary>
		public bool is_launcher {
			get {
				return is_launcher_;
			}
			// Unlike the plain setters, this one also shows or hides the shared launcher panel, so
			// the flag and the panel stay in step only when writes go through the property.
			set {
				is_launcher_ = value;
				GameSystem.portal_manager._launcher_ctrl.EnablePanel( is_launcher_ );
			}
		}

		/// <summary>ヘルパーFlag</summary>
		public bool is_helper {
			get {
				return is_helper_;
			}
			set {
				is_helper_ = value;
			}
		}

		/// <summary>ランチャー押したかどうか</summary>
		public bool is_launcher_push {
			get {
				return is_launcher_push_;
			}
			set {
				is_launcher_push_ = value;
			}
		}

		/// <summary>戻るボタンの管理クラスを取得する</summary>
		public BossBackButton back_button {
			get {
				return back_button_;
			}
		}

		/// <summary>メニュータイトルの管理クラスを取得する</summary>
		public BossMenuTitle menu_title {
			get {
				return menu_title_;
			}
		}

		/// <summary>これまでに倒したBossのデータを取得/設定する</summary>
		public BossBattleData battle_data {
			get {
				return battle_data_;
			}
			set {
				battle_data_ = value;
			}
		}
		/// <summary>選択しているクエストのIDを取得/設定する</summary>
		public int current_quest_id {
			get {
				return current_quest_id_;
			}
			set {
				current_quest_id_ = value;
			}
		}
		/// <summary>ランキングリストを取得/設定する</summary>
		public List<BossBattleRankingData> ranking_list {
			get {
				return ranking_list_;
			}
			set {
				ranking_list_ = value;
			}
		}

		/// <summary>状態遷移をインスタンスを取得する</summary>
		public PlayMakerFSM main_fsm {
			get {
				return main_fsm_;
			}
		}
		/// <summary>情報の管理クラスを取得する</summary>
		public BossInfoMenu info_menu {
			get {
				return info_menu_;
			}
		}
		/// <summary>終了フラグを取得/設定する</summary>
		public bool is_end {
			// There is no field of its own here: the flag is read from and written to info_menu_,
			// so this returns whatever info_menu_ currently holds.
			get {
				return info_menu_.is_end;
			}
			set {
				info_menu_.is_end = value;
			}
		}

		/// <summary>選択済みフラグを取得/設定する</summary>
		public bool is_entry {
			get {
				return is_entry_;
			}
			set {
				is_entry_ = value;
			}
		}
		/// <summary>ヘルパー選択に戻るボタンを押したらtrueに変更</summary>
		public bool is_helper_end {
			get {
				return is_helper_end_;
			}
			set {
				is_helper_end_ = value;
			}
		}
		/// <summary>ヘルパー選択フラグを取得/設定する</summary>
		public bool is_helper_select {
			get {
				return is_helper_select_;
			}
			set {
				is_helper_select_ = value;
			}
		}
		/// <summary>Bossに行くボタンを押したらtrueに変更</summary>
		public bool is_party_end {
			get {
				return is_party_end_;
			}
			set {
				is_party_end_ = value;
			}
		}
		/// <summary>Bossに行く選択フラグを取得/設定する</summary>
		public bool is_party_select {
			get {
				return is_party_select_;
			}
			set {
				is_party_select_ = value;
			}
		}
		/// <summary>編成選択フラグを取得/設定する</summary>
		public bool is_edit_select {
			get {
				return is_edit_select_;
			}
			set {
				is_edit_select_ = value;
			}
		}
		/// <summary>バトルピース選択フラグを取得/設定する</summary>
		public bool is_battle_piece_select {
			get {
				return is_battle_piece_select_;
			}
			set {
				is_battle_piece_select_ = value;
			}
		}
		/// <summary>アイテム選択フラグを取得/設定する</summary>
		public bool is_item_selct {
			get {
				return is_item_selct_;
			}
			set {
				is_item_selct_ = value;
			}
		}
		/// <summary>helper情報表示フラグを取得/設定する</summary>
		public bool is_chara_info {
			get {
				return is_chara_info_;
			}
			set {
				is_chara_info_ = value;
			}
		}

		/// <summary>ヘルパー選択データを取得/設定する</summary>
		public FriendData friend_data {
			get {
				return friend_data_;
			}
			set {
				friend_data_ = value;
			}
		}
		/// <summary>パーティーの管理クラスを取得する</summary>
		public BossInfoPartyMenu party_menu {
			get {
				return party_menu_;
			}
		}
		/// <summary>ヘルパー一覧管理クラスを取得する</summary>
		public ellania.Map.FriendList friend_list {
			get {
				return friend_list_;
			}
		}
		/// <summary>ヘルパーの管理クラスを取得する</summary>
		public BossInfoFriendMenu friend_menu {
			get {
				return friend_menu_;
			}
		}
		/// <summary>ヘルパー一覧の基本アイテムを取得する</summary>
		public ellania.Map.FriendItem friend_spawn_item {
			get {
				return friend_spawn_item_;
			}
		}
		/// <summary>ヘルパー・パーティー決定ボタンを取得する</summary>
		public ellania.Setting.PartyButtonGroup party_button_group {
			get {
				return party_button_group_;
			}
		}
		/// <summary>シーン復帰用情報を取得/設定する</summary>
		public BossSystemRecoveryData recovery_data {
			get {
				return recovery_data_;
			}
			set {
				recovery_data_ = value;
			}
		}
		/// <summary>AndroidのBackキーの管理クラスを取得する</summary>
		public AndroidBackKey android_back_key {
			get {
				return android_back_key_;
			}
		}

		/// <summary>アイテム使用ポップアップを取得する</summary>
		public BossInfoItemPopup item_popup{
			get{
				return item_popup_;
			}
		}

		/// <summary>結果のポップアップを取得する</summary>
		public BossInfoResultPopup result_popup{
			// Reached through result_menu_; this class keeps no reference to the popup itself.
			get{
				return result_menu_.result_popup;
			}
		}

		/// <summary>情報のボスを取得する</summary>
		public BossInfoBoss info_boss{
			get{
				return info_menu_.boss;
			}
		}

		/// <summary>検索結果の管理クラスを取得する</summary>
		public BossInfoResultMenu result_menu {
			get {
				return result_menu_;
			}
		}
		/// <summary>アイテム数を取得/設定する</summary>
		public int item_count {
			get { return item_count_; }
			set { item_count_ = value; }
		}
		/// <summary>ヘルパー選択中フラグを取得する</summary>
		public bool is_helper_move {
			get {
				bool is_move = false;
				// Goes through the singleton rather than friend_menu_ directly; when this object
				// is the singleton instance, both reach the same friend menu.
				if( Singleton<BossInfoMain>.instance.friend_menu.is_move ) {
					is_move = true;
				}
				
				return is_move;
			}
		}
		/// <summary>選択しているクエストのデータを取得する</summary>
		public QuestData select_quest_data {
			get {
				// Linear search of battle_data_.quest_list by quest_id, where the first match
				// wins. Example: with current_quest_id_ 5 and entries with IDs 3, 5, 5, the first
				// ID-5 entry's QuestData is returned. With no 5 present, an error is logged and
				// null is returned, so callers must handle null.
				foreach( var quest in battle_data_.quest_list ) {
					if( quest.quest.quest_id == current_quest_id_ ) {
						return quest.quest;
					}
				}
				UnityEngine.Debug.LogError( "quest data not found.:" + current_quest_id_ );
				return null;
			}
		}
		/// <summary>選択しているクエストのミッションデータを取得する</summary>
		public Mission[] select_mission_data{
			get{
				// Same search as select_quest_data, but it returns that quest's mission array. It
				// gives null with a logged error when the ID is not in the list.
				foreach( var quest in battle_data_.quest_list ) {
					if( quest.quest.quest_id == current_quest_id_ ) {
						return quest.quest.mission;
					}
				}
				UnityEngine.Debug.LogError( "quest data not found.:" + current_quest_id_ );
				return null;
			}
		}

		/// <summary>
		/// True only while the val of entry 2 in the user's time_recover array is above zero; zero
		/// or a negative val gives false.
		/// </summary>
		public bool is_count {
			get {
				bool is_count = false;
				var user_data = GameSystem.instance.game_data.user_data;
				var recover = user_data.time_recover[ 2 ];
				if( recover.val > 0 ) {
					is_count = true;
				} else {
					is_count = false;
				}
				return is_count;
			}
		}

		#endregion ----------------------------------

		/// <summary>
		/// 初期化する
		/// </summary>
		public void init() {
			// init, open and close each forward to info_menu_ and touch no other panel.
			info_menu_.init();
		}
		/// <summary>
		/// 開く
		/// </summary>
		public void open() {
			info_menu_.open();
		}
		/// <summary>
		/// 閉じる
		/// </summary>
		public void close() {
			info_menu_.close();
		}
		/// <summary>
		/// 出撃データを初期化
		/// </summary>
		public void initialize( BossBattleData in_battle_data, BossBattleRankingData[] in_ranking_list, int in_quest_id ) {
			// Stores the battle data and quest ID that select_quest_data, select_mission_data and
			// checkNewScore read. Each entry of in_ranking_list is copied into a new list, so
			// later changes to the caller's array do not show in ranking_list_.
			battle_data_ = in_battle_data;
			
			current_quest_id_ = in_quest_id;
			ranking_list_ = new List<BossBattleRankingData>();
			foreach( var ranking in in_ranking_list ) {
				ranking_list_.Add( ranking );
			}
			// recovery_data's battle_data_ is filled here as well, so it carries this battle data
			// even before any push handler takes a full snapshot.
			Singleton<BossInfoMain>.instance.recovery_data.battle_data_ = Singleton<BossInfoMain>.instance.battle_data;

			// The menus receive their data last, after every field above has been set.
			info_menu_.setData( battle_data_ );
			party_menu_.setData();
		}

		/// <summary>
		/// 記録更新しているのかどうかの判定
		/// </summary>
		public bool checkNewScore() {
			// A new record needs all four of these: a cache, a cache flagged as battle, the same
			// quest ID as current_quest_id_, and a ranking score strictly above the cached score.
			// Example: a cached score of 1200 against a ranking score of 1500 gives true, while
			// 1200 against 1200 gives false.
			BossSystemCacheData cache_data = GameSystem.instance.game_data.boss_cache_data_;
			if( cache_data == null ) {
				return false;
			}
			if( !cache_data.battle ) {
				return false;
			}
			if( cache_data.quest_id != current_quest_id_ ) {
				return false;
			}

			// getMyRankingData never returns null, so a player missing from the ranking compares
			// with score 0 and gets false unless the cached score is negative.
			var my_ranking_data = getMyRankingData();

			if( my_ranking_data.score <= cache_data.score ) {
				return false;
			}
			return true;
		}

		/// <summary>
		///  今のシーンにあるBossのIDを取得する
		/// </summary>
		/// <returns></returns>
		public int getCacheQuestID() {
			// A missing cache gives 0 after an error log.
			BossSystemCacheData cache_data = GameSystem.instance.game_data.boss_cache_data_;
			if( cache_data == null ) {
				UnityEngine.Debug.LogError( "BossSystemCacheData.. not found." );
				return 0;
			}

			return cache_data.quest_id;
		}
		/// <summary>
		///  今のシーンにあるBossのランクIDを取得する
		/// </summary>
		/// <returns></returns>
		public int getCacheRankID() {
			// As with getCacheQuestID, a missing cache gives 0 after an error log.
			BossSystemCacheData cache_data = GameSystem.instance.game_data.boss_cache_data_;
			if( cache_data == null ) {
				UnityEngine.Debug.LogError( "BossSystemCacheData.. not found." );
				return 0;
			}

			return cache_data.rank_id;
		}

		/// <summary>
		/// プレイヤー本人のランキングデータを取得する
		/// </summary>
		/// <returns></returns>
		public BossBattleRankingData getMyRankingData() {
			// Matches the logged-in user's user_id against each ranking entry; the first match
			// wins.
			int my_id = GameSystem.instance.game_data.user_data.user_id;
			foreach( var ranking in ranking_list_ ) {
				if( ranking.user_data.user_id == my_id ) {
					return ranking;
				}
			}

			UnityEngine.Debug.Log( "my ranking data.. not found." );

			// With no match, a new record with score 0, ranking 999 and a new FriendData is
			// returned, so callers never get null. This record is not added to ranking_list_.
			var data = new BossBattleRankingData();
			data.score = 0;
			data.ranking = 999;
			data.user_data = new FriendData();
			return data;
		}

		#region 更新

		/// <summary>
		/// ヘルパーのデータをセットする
		/// </summary>
		/// <param name="data">対象のヘルパーの情報</param>
		public void setFriendData( FriendData data ) {
			// The friend_data property setter updates only friend_data_; this method also updates
			// friend_list's current_friend_data so both agree.
			friend_data_ = data;
			friend_list.current_friend_data = friend_data_;
		}

		/// <summary>
		/// ヘルパー・パーティー決定ボタンのイベントを呼ぶ
		/// </summary>
		public void sendEventParty( string in_event_name ) {
			Singleton< BossInfoMain >.instance.main_fsm.SendEvent( "CharacterChange" );
		}

		#region イベント ----------------------------------

		/// <summary>
		/// 初期化処理
		/// </summary>
		void Start() {
			// Setup runs in a coroutine because it has to wait until GameSystem is ready, which
			// may be later than Start.
			StartCoroutine( InitializeCoroutine() );
		}

		/// <summary>
		/// 終了処理
		/// </summary>
		void OnDestroy() {
			// Undoes what InitializeCoroutine attached: both handlers are removed and the launcher
			// panel is turned back on. All of this is skipped when portal_manager is already gone.
			if( GameSystem.portal_manager != null ) {
				GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
				GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
				GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
			}
			// BGM is stopped only when is_end, is_party_end_ and is_helper_end_ are all false; if
			// any of them is set, the music is left playing.
			if( !is_end && !is_party_end_ && !is_helper_end_ ) {
				stopBgm();
			}
			// Every asset bundle held by party_menu's map party is disposed when the scene object
			// is destroyed.
			foreach( var bundle in party_menu.map_party.asset_bundles ) {
				bundle.Value.Dispose();
			}
		}

		#endregion ----------------------------------

		#region 非公開メソッド ----------------------------------

		/// <summary>
		/// 初期化処理を非同期で行う
		/// </summary>
		System.Collections.IEnumerator InitializeCoroutine() {
			// Polls once per frame until GameSystem exists and reports initialized; nothing below
			// runs before that.
			while(true) {
				if( GameSystem.instance != null && GameSystem.instance.initialized ) {
					break;
				}
				yield return null;
			}

			GameSystem.portal_manager.Init();
			// These are the two subscriptions that OnDestroy removes.
			GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;

			// Set through the property, so the launcher panel is hidden as well. is_launcher_push_
			// is cleared so that the first press is accepted once is_launcher is turned on again.
			Singleton< BossInfoMain >.instance.is_launcher = false;
			is_launcher_push_ = false;
			
			// The state machine is enabled only at this point, after GameSystem is ready and the
			// handlers are attached.
			main_fsm_.enabled = true;
			// The helper list is built using friend_spawn_item as the template for each row.
			Singleton< BossInfoMain >.instance.friend_list.initialize<ellania.Map.FriendItem>( Singleton<BossInfoMain>.instance.friend_spawn_item );

			yield return null;
		}
		/// <summary>
		/// ランチャーイベント
		/// </summary>
		/// <param name="in_scene_name">対象のシーン名</param>
		private void _pushLauncherButton( string in_scene_name ) {
			// Both flags must hold: the launcher is only live after the open animation finishes,
			// and is_launcher_push_ latches so a second tap cannot start a second scene change.
			// A press while the fade is still visible is dropped, as in the shared handler.
			if( is_launcher_ && !is_launcher_push_ && !( GameSystem.instance.fade.color.a > 0 ) ) {
	            Singleton<BossInfoMain>.instance.playSe( "select" );
				//ボタン消す
				Singleton< BossInfoMain >.instance.party_menu.map_party.setButtonEvent( false, true );
				// The shared handler repeats the fade and flag checks, and sets is_launcher_push_
				// itself when it gets past them.
				_pushHeaderAndLauncherEvent( in_scene_name );
				//ランチャー消す
				GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );

				// Set again after the shared handler so the latch holds whichever path that
				// handler took.
				is_launcher_push_ = true;
			}
		}
		/// <summary>
		/// ヘッダーイベント
		/// </summary>
		private void _pushHeaderButton() {
			// Unlike the launcher path, no SE is played and no buttons are switched off. The fade
			// check happens only inside the shared handler, and the target scene is the header's
			// strongest finals scene.
			if( is_launcher_ && !is_launcher_push_ ) {
				_pushHeaderAndLauncherEvent( GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name );
			}
		}
		/// <summary>
		/// ランチャー、ヘッダーのイベント
		/// </summary>
		/// <param name="in_scene_name">対象のシーン名</param>
		private void _pushHeaderAndLauncherEvent( string in_scene_name ) {
            // Any visible fade, meaning alpha above 0, drops the press without setting the latch.
            if( GameSystem.instance.fade.color.a > 0 ) {
                return;
            }
			if( is_launcher_ && !is_launcher_push_ ) {
				// While a fade is in progress the scene change is skipped, yet is_launcher_push_
				// is still set below, so that press is used up.
				if( !GameSystem.instance.fade.is_fadeing ) {
					GameSystem.scene_manager.setScene( in_scene_name, null );
                    GameSystem.instance.popup_window.Close();
				}
				is_launcher_push_ = true;
			}
		}

		#endregion ----------------------------------

		#region pushイベント ----------------------------------

		/// <summary>
		/// ヘルパー選択された時
		/// </summary>
		/// <param name="in_friend_item">対象のヘルパーオブジェクト</param>
		private void _pushFriendItem( ellania.Map.FriendItem in_friend_item ) {
			// Only is_launcher_push is checked here. Selecting a helper hides the launcher, stores
			// the helper through setFriendData, closes the friend menu, title and back button, and
			// raises is_helper_select_, which is exposed through is_helper_select.
			if( !Singleton<BossInfoMain>.instance.is_launcher_push ) {
				Singleton<BossInfoMain>.instance.is_launcher = false;
				Singleton<BossInfoMain>.instance.playSe( "select" );
				setFriendData( in_friend_item.getFriendData() );
				Singleton<BossInfoMain>.instance.friend_menu.close();

				Singleton<BossInfoMain>.instance.menu_title.close();
				Singleton<BossInfoMain>.instance.back_button.close();

				is_helper_select_ = true;
			}
		}

		/// <summary>
		/// バトル開始
		/// </summary>
		private void _pushPartyBattle() {
			// Blocked while any other selection is already under way, so a second tap cannot start
			// a second transition. The party menu must also have finished moving, meaning it is
			// not moving and its move has ended.
			if( !Singleton<BossInfoMain>.instance.is_launcher_push && !is_party_select_ &&
				!is_edit_select_ && !is_battle_piece_select_ && !is_item_selct_ ) {
				if( !party_menu_.is_move && party_menu_.is_move_end ) {
					Singleton<BossInfoMain>.instance.is_launcher = false;
					Singleton<BossInfoMain>.instance.party_menu.map_party.setButtonEvent( false, true );
					Singleton<BossInfoMain>.instance.playSe( "dicide" );
					// Snapshot of the screen: helper, battle data, quest ID and menu name, plus
					// copies of the ranking and current helper lists. The lists are cleared first
					// so an earlier snapshot's entries do not pile up; the elements themselves are
					// shared, not cloned.
					recovery_data_.scene_name_ = "BossSystemInfo";
					recovery_data_.friend_data_ = friend_data_;
					recovery_data_.battle_data_ = battle_data;
					recovery_data_.current_quest_id_ = current_quest_id;
					recovery_data_.menu_name_ = "BossSystemInfo";
					recovery_data_.ranking_list_.Clear();
					foreach( var ranking in ranking_list ) {
						recovery_data_.ranking_list_.Add( ranking );
					}
					recovery_data_.friend_list_.Clear();
					foreach( var friend in friend_list.current_friend_data_list ) {
						recovery_data_.friend_list_.Add( friend );
					}
					
					// Only setNextScene is called here, with no setScene. The party menu then
					// closes, and is_party_select_ makes the guard above reject further presses.
					GameSystem.scene_manager.setNextScene( "BossSystemInfo", recovery_data_ );
					party_menu.close();
					is_party_select_ = true;
				}
			}
		}
		/// <summary>
		/// 編成画面へ行く
		/// </summary>
		private void _pushPartyEdit() {
			if( !Singleton<BossInfoMain>.instance.is_launcher_push 
				&& !is_party_select_ && !is_edit_select_ && !is_battle_piece_select_ && !is_item_selct_ ) {
				// is_edit_select_ is raised first, so a repeated call fails the guard above.
				is_edit_select_ = true;
				Singleton<BossInfoMain>.instance.is_launcher = false;
				Singleton<BossInfoMain>.instance.party_menu.map_party.setButtonEvent( false, true );
				Singleton<BossInfoMain>.instance.playSe( "select" );
				recovery_data_.scene_name_ = "BossSystemInfo";
				recovery_data_.friend_data_ = friend_data_;
				recovery_data_.battle_data_ = battle_data;
				recovery_data_.current_quest_id_ = current_quest_id;
				// Here menu_name_ is BossSystemInfoParty, unlike the battle path, which stores
				// BossSystemInfo.
				recovery_data_.menu_name_ = "BossSystemInfoParty";
				recovery_data_.ranking_list_.Clear();
				foreach( var ranking in ranking_list ) {
					recovery_data_.ranking_list_.Add( ranking );
				}
				recovery_data_.friend_list_.Clear();
				foreach( var friend in friend_list.current_friend_data_list ) {
					recovery_data_.friend_list_.Add( friend );
				}

				// BossSystemInfo is registered as the next scene, and Setting is opened with the
				// same recovery data.
				GameSystem.scene_manager.setNextScene( "BossSystemInfo", recovery_data_ );
				GameSystem.scene_manager.setScene( "Setting", recovery_data_ );
			}
		}
		/// <summary>
		/// バトルピース表示
		/// </summary>
		private void _pushBattlePiece() {
			if( !Singleton<BossInfoMain>.instance.is_launcher_push
				&& !is_party_select_ && !is_edit_select_ && !is_battle_piece_select_ && !is_item_selct_ ) {
				// Same guard, snapshot and menu name as _pushPartyEdit; only the scene opened,
				// BattlePiece, is different.
				is_battle_piece_select_ = true;
				Singleton<BossInfoMain>.instance.is_launcher = false;
				Singleton<BossInfoMain>.instance.party_menu.map_party.setButtonEvent( false, true );
				Singleton<BossInfoMain>.instance.playSe( "select" );
				recovery_data_.scene_name_ = "BossSystemInfo";
				recovery_data_.friend_data_ = friend_data_;
				recovery_data_.battle_data_ = battle_data;
				recovery_data_.current_quest_id_ = current_quest_id;
				recovery_data_.menu_name_ = "BossSystemInfoParty";
				recovery_data_.ranking_list_.Clear();
				foreach( var ranking in ranking_list ) {
					recovery_data_.ranking_list_.Add( ranking );
				}
				recovery_data_.friend_list_.Clear();
				foreach( var friend in friend_list.current_friend_data_list ) {
					recovery_data_.friend_list_.Add( friend );
				}

				GameSystem.scene_manager.setNextScene( "BossSystemInfo", recovery_data_ );
				GameSystem.scene_manager.setScene( "BattlePiece", recovery_data_ );
			}
		}
		/// <summary>
		/// アイテム選択へ
		/// </summary>
		private void _pushBattleItem() {
			if( !Singleton<BossInfoMain>.instance.is_launcher_push 
				&& !is_party_select_ && !is_edit_select_ && !is_battle_piece_select_ && !is_item_selct_ ) {
				// There is no snapshot and no scene change; the item flow starts by sending Item
				// to the state machine.
				is_item_selct_ = true;
				Singleton<BossInfoMain>.instance.is_launcher = false;
				Singleton<BossInfoMain>.instance.party_menu.map_party.setButtonEvent( false, true );
				Singleton<BossInfoMain>.instance.playSe( "select" );
				main_fsm_.SendEvent( "Item" );
			}
		}

		/// <summary>
		/// 詳細画面へ行く
		/// </summary>
		/// <param name="in_friend_item">対象のユーザーデータ</param>
		private void _pushExit( ellania.Map.FriendItem in_friend_item ) {
			// Only is_launcher_push is checked, so this runs even while a party, edit, battle
			// piece or item selection flag is set.
			if( !Singleton<BossInfoMain>.instance.is_launcher_push ) {
				is_chara_info_ = true;
				Singleton<BossInfoMain>.instance.playSe( "select" );

				recovery_data_.scene_name_ = "BossSystemInfo";
				// friend_data_ is the helper last stored through setFriendData, which need not be
				// the tapped one; the tapped helper goes only into the CharacterInfoData below.
				recovery_data_.friend_data_ = friend_data_;
				recovery_data_.battle_data_ = battle_data;
				recovery_data_.current_quest_id_ = current_quest_id;
				recovery_data_.menu_name_ = "BossSystemInfoHelper";
				recovery_data_.ranking_list_.Clear();
				foreach( var ranking in ranking_list ) {
					recovery_data_.ranking_list_.Add( ranking );
				}
				recovery_data_.friend_list_.Clear();
				foreach( var friend in friend_list.current_friend_data_list ) {
					recovery_data_.friend_list_.Add( friend );
				}
				
				// CharacterInfomation opens in FriendView mode with the tapped helper's card, and
				// carries recovery_data_ as prev_param.
				var data = new ellania.CharacterInfo.CharacterInfoData();
                data.mode = ellania.CharacterInfo.CharacterInfoData.Mode.FriendView;
                var temp_card = in_friend_item.getFriendData().card;
                data.temp_card_data = temp_card;
                data.prev_param = recovery_data_;

				GameSystem.scene_manager.setNextScene( "BossSystemInfo", recovery_data_ );
				GameSystem.scene_manager.setScene( "CharacterInfomation", data );
			}
		}

		#endregion ----------------------------------
		#endregion ----------------------------------

		/// <summary>
		///  状態遷移にイベントを送る。
		/// </summary>
		/// <param name="in_event_name">イベント名</param>
		public void sendEvent( string in_event_name ) {
			// Each event name is logged before it is sent to the state machine.
			UnityEngine.Debug.Log( "----- " + in_event_name + " -----" );
			main_fsm_.SendEvent( in_event_name );
		}
	}

	/// <summary>
	/// ボス選択時のアイテム管理
	/// </summary>
	public class BossLevelItem : BaseItem< BossBattleQuestData > {
		#region フィールド変数 ----------------------------------

		/// <summary>新規フラグのスプライト</summary>
		[SerializeField] private tk2dSprite						image_new_ = null;
		/// <summary>クリアフラグのスプライト</summary>
		[SerializeField] private tk2dSprite						image_clear_ = null;
		/// <summary>ランクのスプライト</summary>
		[SerializeField] private tk2dSprite						image_rank_ = null;
		/// <summary>ランクのラベルのスプライト</summary>
		[SerializeField] private tk2dSprite						image_rank_label_ = null;
		/// <summary>王冠のスプライト</summary>
		[SerializeField] private List< tk2dSprite >				crown_ = new List< tk2dSprite >();
		/// <summary>APのテキスト</summary>
		[SerializeField] private UnityEngine.TextMesh 			ap_ = null;
		/// <summary>レベルのテキスト</summary>
		[SerializeField] private UnityEngine.TextMesh 			lv_ = null;
		/// <summary>ミッションのテキスト</summary>
		[SerializeField] private UnityEngine.TextMesh 			mission_ = null;

		/// <summary>移動管理</summary>
		[SerializeField] private PointMoveAnimation				point_move_ = null;
		/// <summary>アイテム管理</summary>
		[SerializeField] private tk2dUIItem						item_ = null;

		/// <summary>選択したクエストのデータ</summary>
		private BossBattleQuestData								quest_data_ = null;

		#endregion ----------------------------------

		#region プロパティ ----------------------------------

		/// <summary>アイテム管理</summary>
		public bool item_enabled {
			// Turning this off disables the tk2dUIItem so the row ignores taps; BossLevelList does
			// this while rows are moving.
			get {
				return item_.enabled;
			}
			set {
				item_.enabled = value;
			}
		}
		/// <summary>移動終了フラグ</summary>
		public bool is_move_end {
			get {
				// True once the row's point move animation reports that it has finished.
				return point_move_.isEnd();
			}
		}
		/// <summary>アイテム管理</summary>
		public PointMoveAnimation point_move {
			get {
				return point_move_;
			}
		}

		#endregion ----------------------------------

		#region 標準メソッド ----------------------------------

		/// <summary>
		/// アイテムの高さを取得する
		/// </summary>
		/// <returns></returns>
		public override int getHeight() {
			// Every quest row has the same fixed height of 150.
			return 150;
		}

		#endregion ----------------------------------

		/// <summary>
		/// 開く
		/// </summary>
		public void open() {
			// Snaps to point 0, then animates to point 1.
			point_move_.current_idx = 0;
			point_move_.resetCurrentdPoint();
			point_move_.setPoint( 1 );
		}
		/// <summary>
		/// 閉じる
		/// </summary>
		public void close() {
			// Snaps to point 1, then animates to point 2, whereas BossMenuTitle returns to point 0
			// on close.
			point_move_.current_idx = 1;
			point_move_.resetCurrentdPoint();
			point_move_.setPoint( 2 );
		}
		/// <summary>
		/// ベースポイント切り替え
		/// </summary>
		/// <param name="index">切り替える番号</param>
		public void resetPoint( int index ) {
			// Snaps to the given point without starting a move; the list uses this to line rows up
			// before a staggered open or close.
			point_move_.current_idx = index;
			point_move_.resetCurrentdPoint();
		}

		#region データ関連処理 ----------------------------------

		/// <summary>
		/// Quest情報をアイテムに設定する
		/// </summary>
		/// <param name="in_quest_data">Quest情報</param>
		public override void setItem( BossBattleQuestData in_quest_data ) {
			quest_data_ = in_quest_data;

			// Quest levels start at 1, while the rank sprite index starts at 0, hence level - 1.
			_setRankIcon( quest_data_.level - 1 );
			ap_.text = quest_data_.quest.ap.ToString();
			lv_.text = quest_data_.quest.level.ToString();
			bool is_new = false;
			bool is_clear = false;

			// Each mission, up to the number of crown sprites, sets its crown: is_clear 0 shows
			// the hole sprite and any other value the gold one. Example: with three crowns and
			// four missions, crowns 0 to 2 are set and the fourth mission only logs a message.
			for( int i = 0; i < in_quest_data.quest.mission.Length; i++ ) {
				if( i < crown_.Count ) {
					if( in_quest_data.quest.mission[ i ].is_clear == 0 ) {
						crown_[ i ].spriteId = crown_[ i ].GetSpriteIdByName( "quest_crown/map_quest_crown_hole" );
					} else {
						crown_[ i ].spriteId = crown_[ i ].GetSpriteIdByName( "quest_crown/map_quest_crown_gold" );
					}
				} else {
					UnityEngine.Debug.Log( "++++ Mission to Crown Error!! ++++" );
				}
			}

			image_new_.gameObject.SetActive( is_new );
			image_clear_.gameObject.SetActive( is_clear );

			// The two pickup prize names are shown on two lines.
			mission_.text = quest_data_.pickup_prize_name_1 + "\n" + quest_data_.pickup_prize_name_2;
		}

		/// <summary>
		/// RANK部分の設定
		/// </summary>
		void _setRankIcon( int in_level_id ) {
			// The index is zero-padded to two digits: level 3 gives index 2, so the sprites
			// boss_font_degree02 and boss_list_degreeL02.
			image_rank_.spriteId = image_rank_.GetSpriteIdByName( "boss_font_degree" + in_level_id.ToString( "D2" ) );
			image_rank_label_.spriteId = image_rank_label_.GetSpriteIdByName( "boss_list_degreeL" + in_level_id.ToString( "D2" ) );
		}

		#endregion ----------------------------------

		#region イベント ----------------------------------
		/// <summary>
		/// 押された時
		/// </summary>
		protected override void onClick() {
			// Taps are ignored once BossSelectMain has latched a launcher press. Unity's
			// SendMessage calls any method named _pushLevel on the components of owner_'s
			// GameObject, such as BossLevelList._pushLevel.
			if( !Singleton<BossSelectMain>.instance.is_launcher_push ) {
				owner_.SendMessage( "_pushLevel", quest_data_ );
			}
		}

		#endregion ----------------------------------

		/// <summary>
		/// AOTコンパイルエラー回避用
		/// </summary>
		private void _adoidanceAOTCompileError() {
			KeyValuePair< BossBattleData, Transform > pair;
			pair = new KeyValuePair< BossBattleData, Transform >();
		}
	}

	/// <summary>
	/// ボスリストの管理クラス
	/// </summary>
	public class BossLevelList : BaseList< BossBattleQuestData > {
		#region フィールド変数 ----------------------------------

		/// <summary>基本アイテムの雛形</summary>
		[SerializeField] private BossLevelItem			master_object_ = null;
		/// <summary>ボスタイトル条件</summary>
		[SerializeField] private BossSelectTitle		level_title_ = null;
		/// <summary>ボスリスト</summary>
		private List< BossLevelItem >					item_list_ = new List<BossLevelItem>();
		/// <summary>アイテム選択フラグ</summary>
		private bool									is_select_ = false;
		/// <summary>閉じた（消した）時のフラグ</summary>
		private bool									is_end_ = false;

		#endregion ----------------------------------

		#region プロパティ ----------------------------------
		/// <summary>閉じた（消した）フラグ</summary>
		public bool is_end {
			get {
				return is_end_;
			}
		}
		/// <summary>
		/// 選択したかどうか
		/// </summary>
		public bool is_select {
			get {
				return is_select_;
			}
		}

		#endregion ----------------------------------

		/// <summary>
		/// 開く
		/// </summary>
		public void open() {
			// The object is activated before the coroutine starts, because StartCoroutine does not
			// run on an inactive GameObject; is_end_ is cleared and the rows are rebuilt first.
			gameObject.SetActive( true );
			is_end_ = false;
			setQuestDataList();
			StartCoroutine( openCoroutine() );
		}
		/// <summary>
		/// 閉じる
		/// </summary>
		public void close() {
			// Both coroutines start together: closeCoroutine moves everything out while
			// endWaitCoroutine waits for isMoveEnd, then sets is_end_ and hides the list.
			StartCoroutine( closeCoroutine() );
			StartCoroutine( endWaitCoroutine() );
		}

		/// <summary>
		/// ボスタイトルにデータを設定する
		/// </summary>
		/// <param name="in_select_data">対象のボス情報</param>
		public void setBossSelectData( BossBattleData in_select_data ) {
			// Passes the selected boss straight to the level title.
			level_title_.setItem( in_select_data );
		}

		/// <summary>
		/// 初期化
		/// </summary>
		private void Awake() {
			// Registers master_object_ as the template that rows are created from.
			initialize( master_object_ );
		}

		/// <summary>
		/// クエストデータを整備する
		/// </summary>
		private void setQuestDataList() {
			// Copies the area menu's current quests, logging each name, then replaces the rows:
			// old rows are deleted, new ones created and item_list_ rebuilt. setItem must come
			// after createItemList because it reads item_object_list.
			List< BossBattleQuestData > list = new List<BossBattleQuestData>();
			foreach( var data in Singleton<BossSelectMain>.instance.area_menu.getCurrentQuestList() ) {
				UnityEngine.Debug.Log( "quest_data:" + data.quest.name );
				list.Add( data );
			}
			deleteItemList();
			createItemList( list );
			setItem();
		}
		/// <summary>
		/// 全ての管理クラスの移動が終わったかどうかの判定
		/// </summary>
		/// <returns>全ての移動終わったらtrue</returns>
		private bool isMoveEnd() {
			// Checks every part without stopping early, and is true only when the menu title, back
			// button, level title and each row have all finished moving.
			bool is_end = true;
			if( !Singleton<BossSelectMain>.instance.menu_title.is_move_end ) {
				is_end = false;
			}
			if( !Singleton<BossSelectMain>.instance.back_button.is_move_end ) {
				is_end = false;
			}
			if( !level_title_.is_move_end ) {
				is_end = false;
			}
			foreach( var item in item_list_ ) {
				if( !item.is_move_end ) {
					is_end = false;
				}
			}
			return is_end;
		}
		/// <summary>
		/// 開くイベント
		/// </summary>
		private IEnumerator openCoroutine() {
			// The launcher stays off for the whole opening and is turned on only after every move
			// has ended.
			Singleton<BossSelectMain>.instance.is_launcher = false;
			Singleton<BossSelectMain>.instance.menu_title.open();
			Singleton<BossSelectMain>.instance.back_button.open();
			level_title_.open();
			// Every row is made untappable and snapped to point 0 before any row starts moving.
			foreach( var item in item_list_ ) {
				item.item_enabled = false;
				item.resetPoint( 0 );
			}
			// Rows start 0.05 seconds apart. With 6 rows, the last starts 0.25 seconds after the
			// first, and polling begins 0.05 seconds after that.
			foreach( var item in item_list_ ) {
				item.open();
				yield return new WaitForSeconds( 0.05f );
			}

			// Checked once per frame; taps are allowed again only once isMoveEnd is true.
			while(true) {
				if( isMoveEnd() ) {
					break;
				}
				yield return null;
			}
			foreach( var item in item_list_ ) {
				item.item_enabled = true;
			}
			Singleton<BossSelectMain>.instance.is_launcher = true;
			yield return null;
		}
		/// <summary>
		/// 閉じるイベント
		/// </summary>
		private IEnumerator closeCoroutine() {
			// Mirrors openCoroutine, using point 1 and close, except that the launcher is not
			// turned back on here.
			Singleton<BossSelectMain>.instance.is_launcher = false;
			Singleton<BossSelectMain>.instance.menu_title.close();
			Singleton<BossSelectMain>.instance.back_button.close();
			level_title_.close();
			foreach( var item in item_list_ ) {
				item.item_enabled = false;
				item.resetPoint( 1 );
			}
			foreach( var item in item_list_ ) {
				item.close();
				yield return new WaitForSeconds( 0.05f );
			}

			while(true) {
				if( isMoveEnd() ) {
					break;
				}
				yield return null;
			}
			// The rows are re-enabled at the end, though endWaitCoroutine then deactivates the
			// whole list.
			foreach( var item in item_list_ ) {
				item.item_enabled = true;
			}
			yield return null;
		}
		/// <summary>
		/// 終了処理
		/// </summary>
		private IEnumerator endWaitCoroutine() {
			// Waits for every move to finish, plus one more frame, before marking the list ended
			// and deactivating it.
			while(true) {
				if( isMoveEnd() ) {
					break;
				}
				yield return null;
			}
			yield return null;
			is_end_ = true;
			gameObject.SetActive( false );
			yield return null;
		}

		#region データ関連処理 ----------------------------------
		/// <summary>
		/// アイテムをリストに登録
		/// </summary>
		private void setItem() {
			// item_list_ is rebuilt from item_object_list, taking the BossLevelItem component of
			// each created row.
			item_list_.Clear();
			foreach( var item in item_object_list ) {
				item_list_.Add( item.Value.GetComponent<BossLevelItem>() );
			}
		}
		/// <summary>
		///  クエスト押した時
		/// </summary>
		/// <param name="in_data">対象のクエスト情報</param>
		private void _pushLevel( BossBattleQuestData in_data ) {
			// is_select_ acts as a latch: after the first quest tap, every later tap returns at
			// once.
			if( is_select_ ) {
				return;
			}
			UnityEngine.Debug.Log( "push quest.name:" + in_data.quest.name + " quest.quest_id:" + in_data.quest.quest_id );
			Singleton< BossSelectMain >.instance.playSe( "select" );
			// Stops BGM, marks the list ended and hides the launcher, then caches the level as the
			// rank ID, along with the quest ID and the quest AP, on BossSelectMain.
			Singleton< BossSelectMain >.instance.stopBgm();
			is_select_ = true;
			is_end_ = true;
			Singleton<BossSelectMain>.instance.is_launcher = false;
			Singleton< BossSelectMain >.instance.cacheRankID( in_data.level );
			Singleton< BossSelectMain >.instance.cacheQuestID( in_data.quest.quest_id );
			Singleton<BossSelectMain>.instance.cacheQuestAP( in_data.quest.ap );
		}
		#endregion ----------------------------------
	}

	/// <summary>
	/// メニュータイトルの管理クラス
	/// </summary>
	public class BossMenuTitle : UnityEngine.MonoBehaviour {
		/// <summary>タイトルテキスト</summary>
		[SerializeField] private UnityEngine.TextMesh		title_name_ = null;
		/// <summary>タイトルスプライト</summary>
		[SerializeField] private tk2dSprite							title_image_ = null;
		/// <summary>位置管理</summary>
		[SerializeField] private PointMoveAnimation			point_move_ = null;


		#region プロパティ ----------------------------------
		/// <summary>移動終了フラグ</summary>
		public bool is_move_end{
			get{
				// True once the title's point move has finished.
				return point_move_.isEnd();
			}
		}
		/// <summary>タイトルテキスト</summary>
		public UnityEngine.TextMesh title_name{
			get{
				return title_name_;
			}
		}

		#endregion ----------------------------------

		/// <summary>
		/// 開く
		/// </summary>
		public void open() {
			// Snaps to point 0, then animates to point 1.
			point_move_.current_idx = 0;
			point_move_.resetCurrentdPoint();
			point_move_.setPoint( 1 );
		}
		/// <summary>
		/// 閉じる
		/// </summary>
		public void close() {
			// Snaps to point 1, then animates back to point 0.
			point_move_.current_idx = 1;
			point_move_.resetCurrentdPoint();
			point_move_.setPoint( 0 );
		}
		/// <summary>
		/// タイトルスプライトをセットする
		/// </summary>
		/// <param name="in_name">対象のスプライトファイル名</param>
		public void setTitle( string in_name ) {
			// Looks the sprite up by name in the title image's sprite collection.
			title_image_.spriteId = title_image_.GetSpriteIdByName( in_name );
		}
	}
}

public class BossRankingItem : UnityEngine.MonoBehaviour {

	private void Start () {
	}
	private void Update () {
	}
}

public class BossRankingList : UnityEngine.MonoBehaviour {

	private void Start () {
	}
	private void Update () {
	}
}
