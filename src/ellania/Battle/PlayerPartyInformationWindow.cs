/*
 * Binds a Party to the party-side battle panel: per-character info windows, the guts gauge and the
 * battle piece buttons, kept in sync through event subscriptions. Initialize pairs character
 * windows with party characters by index, subscribes to the party's guts and ready-piece changes
 * and to the gauge's reserve-cost changes, then hides every piece and re-shows only those listed
 * in valid_battle_piece_data_indices. Usable guts (party guts minus reserved cost) is pushed to
 * every character window, and piece clicks are forwarded through on_click_battle_piece_ with the
 * piece index. The skill-selection gauge, fade, message and count are held here and exposed for
 * other code to drive.
 */
using System;
using UnityEngine;

namespace ellania.Battle {
	/// <summary>
	/// プレイヤーパーティ情報ウィンドウ
	/// </summary>
	public class PlayerPartyInformationWindow : MonoBehaviour {
		/// <summary>
		/// キャラクター横表示数
		/// </summary>
		private const int kCharacterHorizontalCount = 2;

		// バトルピース ボタンが押された時:
		public event Action<int> on_click_battle_piece_;

		// パーティ:
		private Party party_ = null;

		/// <summary>
		/// パーティを取得する
		/// </summary>
		public Party party {
			// Null until Initialize assigns it.
			get { return this.party_; }
		}

		// キャラクター情報UI:

		[SerializeField]
		private PlayerCharacterInformationWindow[] characters_ = new PlayerCharacterInformationWindow[0];

		/// <summary>
		/// キャラクター情報UIを取得する
		/// </summary>
		public PlayerCharacterInformationWindow[] characters {
			// Window i shows party_.characters[i].
			get { return this.characters_; }
		}

		// UI:

		[SerializeField]
		private PlayerGutsGauge guts_gauge_ = null;

		/// <summary>
		/// 根性ゲージを取得する
		/// </summary>
		public PlayerGutsGauge guts_gauge {
			get { return this.guts_gauge_; }
		}

		// バトルピース:

		[SerializeField]
		private BattlePieceObject[] battle_piece_objects_ = new BattlePieceObject[0];

		/// <summary>
		/// バトルピースオブジェクト配列を取得する
		/// </summary>
		public BattlePieceObject[] battle_piece_objects {
			// Indexed by battle piece data index. The values in valid_battle_piece_data_indices
			// are used directly as indexes here, and ready_battle_piece_index is compared with
			// each position.
			get { return this.battle_piece_objects_; }
		}

		/// <summary>
		/// Initialized at the end of Initialize; otherwise only stored and exposed.
		/// </summary>
		[SerializeField]
		private SkillSelectionTimeLimitGauge time_limit_gauge_ = null;

		/// <summary>
		/// スキル選択時間制限ゲージを取得する
		/// </summary>
		public SkillSelectionTimeLimitGauge time_limit_gauge {
			get { return this.time_limit_gauge_; }
		}

		/// <summary>
		/// Only stored and exposed; this class never drives the fade.
		/// </summary>
		[SerializeField]
		private FadeQuad skill_selection_fade_ = null;

		/// <summary>
		/// スキル選択フェードクワッドを取得する
		/// </summary>
		public FadeQuad skill_selection_fade {
			get { return this.skill_selection_fade_; }
		}

		[SerializeField]
		private GameObject skill_selection_message_ = null;

		/// <summary>
		/// スキル選択メッセージオブジェクトを取得する
		/// </summary>
		public GameObject skill_selection_message {
			get { return this.skill_selection_message_; }
		}

		/// <summary>
		/// Only stored and exposed, like the skill selection message above it.
		/// </summary>
		[SerializeField]
		private SkillSelectionCount skill_selection_count_ = null;

		/// <summary>
		/// スキル選択カウントを取得する
		/// </summary>
		public SkillSelectionCount skill_selection_count {
			get { return this.skill_selection_count_; }
		}

		/// <summary>
		/// バトルピースボタンがアクティブであるかを取得する
		/// </summary>
		public bool battle_piece_button_active {
			// Mirrors the last value passed to SetBattlePieceButtonActive, which Initialize sets
			// to false.
			get { return this.battle_piece_button_active_; }
		}

		// バトルピースのボタンのアクティブ:
		private bool battle_piece_button_active_ = false;

		/// <summary>
		/// このUIを初期化して構築を行う
		/// </summary>
		/// <param name="party">パーティ</param>
		/// <param name="icon_sprite_collection_data">アイコン画像用スプライトコレクションデータ</param>
		public void Initialize(Party party, tk2dSpriteCollectionData icon_sprite_collection_data) {
			// パーティデータ:
			this.party_ = party;

			// キャラクターの設定
			for (int i = 0; i < this.characters_.Length; ++i) {
				// Requires party.characters to have at least characters_.Length entries. An entry
				// that is not a PlayerCharacter reaches the window as null through the as cast.
				this.characters_[i].SetCharacter(this.party_.characters[i] as PlayerCharacter, icon_sprite_collection_data);
				// Every character window starts with its visual turned off.
				this.characters_[i].SetVisual(false);
			}

			// イベントを作成
			this.party_.on_change_guts += this.OnChangeGuts;
			// Subscribed after the windows are set, so the handlers only touch configured windows.
			// Guts changes and gauge reserve-cost changes both run UpdateGutsPoint, which gives
			// every window party guts minus reserve_cost: guts 5 with reserve 3 gives each window
			// 2.
			this.party_.on_change_ready_battle_piece_index += this.OnChangeReadyBattlePieceIndex;

			// ゲージを初期化
			this.guts_gauge_.Initialize();

			// ゲージを設定
			this.guts_gauge_.Set(this.party_);

			// 予約コストが変更された時
			this.guts_gauge_.on_change_reserve_cost += this.OnChangeReserveCost;

			// バトルピースを初期化
			for (int i = 0; i < this.battle_piece_objects_.Length; ++i) {
				// コンポーネント
				var piece_object = this.battle_piece_objects_[i];

				// インデックス
				piece_object.Initialize(i);

				// ボタンが押された時
				piece_object.on_click += this.OnClickBattlePiece;

				// 非アクティブ
				piece_object.gameObject.SetActive(false);
			}

			// 有効なバトルピースを再設定
			for (int i = 0; i < party.valid_battle_piece_data_indices.Length; ++i) {
				// バトルピースデータインデックス
				var battle_piece_data_index = party.valid_battle_piece_data_indices[i];

				// コンポーネント
				var piece_object = this.battle_piece_objects_[battle_piece_data_index];

				// 有効
				piece_object.gameObject.SetActive(true);

				// データを設定
				piece_object.SetData(party.data.battle_piece_data_[battle_piece_data_index]);
			}

			// バトルピースのボタンを非アクティブにする
			this.SetBattlePieceButtonActive(false);

			// スキル選択時間制限ゲージを初期化
			this.time_limit_gauge_.Initialize();
		}

		/// <summary>
		/// バトルピースのボタンアクティブを設定する
		/// </summary>
		/// <param name="active">アクティブ</param>
		public void SetBattlePieceButtonActive(bool active) {
			// バトルピースボタンのアクティブ
			this.battle_piece_button_active_ = active;

			// バトルピース:
			for (int i = 0; i < this.battle_piece_objects_.Length; ++i) {
				// コンポーネント
				var piece_object = this.battle_piece_objects_[i];

				// ボタンのアクティブ
				piece_object.SetButtonActive(this.battle_piece_button_active_);
			}
		}

		/// <summary>
		/// 根性ポイントを更新する
		/// </summary>
		private void UpdateGutsPoint() {
			// 使用できる根性ポイント
			int guts_num = this.party_.guts - this.guts_gauge_.reserve_cost;

			// キャラクター:
			for (int i = 0; i < this.characters_.Length; ++i) {
				// 根性ポイントを更新
				this.characters_[i].UpdateGutsPoint(guts_num);
			}
		}

		/// <summary>
		/// バトルピースの準備状態を更新する
		/// </summary>
		private void UpdateBattlePieceReady() {
			// バトルピース
			for (int i = 0; i < this.battle_piece_objects_.Length; ++i) {
				// コンポーネント
				var piece_object = this.battle_piece_objects_[i];

				// 準備状態
				piece_object.SetReady(i == this.party_.ready_battle_piece_index);
			}
		}

		/// <summary>
		/// 根性Gが変更された時に呼ばれる
		/// </summary>
		private void OnChangeGuts() {
			// 根性ポイントを更新
			this.UpdateGutsPoint();
		}

		/// <summary>
		/// 準備済みバトルピースインデックスが変更された時に呼ばれる
		/// </summary>
		private void OnChangeReadyBattlePieceIndex() {
			// バトルピースの準備状態を更新
			this.UpdateBattlePieceReady();
		}

		/// <summary>
		/// 予約コストが変更された時に呼ばれる
		/// </summary>
		private void OnChangeReserveCost() {
			// 根性ポイントを更新
			this.UpdateGutsPoint();
		}

		/// <summary>
		/// バトルピースがクリックされた時に呼ばれる
		/// </summary>
		/// <param name="index">インデックス</param>
		private void OnClickBattlePiece(int index) {
			// ボタンが押された時
			if (this.on_click_battle_piece_ != null) {
				// index is the piece's position in battle_piece_objects_, given to it by
				// piece_object.Initialize(i), which is also its battle piece data index. With no
				// subscribers the click is dropped.
				this.on_click_battle_piece_.Invoke(index);
			}
		}
	}
}
