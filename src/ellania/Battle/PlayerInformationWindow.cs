/*
 * Runs the player's battle HUD panel: it holds the menu, auto, reset-auto and boost buttons, the
 * coin and card counters, the wave display and the turn-limit display, and it exposes the buttons
 * so other code can attach input. Coin text is written only by OnCoinNumberUpdate, which is the
 * callback Initialize installs on the delay updater; card, wave and turn values are written
 * straight to their text. The auto and boost buttons show their state by swapping sprite ids
 * looked up by name.
 */
using UnityEngine;

namespace ellania.Battle {
	/// <summary>
	/// プレイヤー情報ウィンドウ
	/// </summary>
	public class PlayerInformationWindow : MonoBehaviour {
		// メニュー:

		[SerializeField]
		private tk2dUIItem menu_button_ = null;

		[SerializeField]
		private tk2dSprite menu_button_sprite_ = null;

		// オートボタン:

		[SerializeField]
		private tk2dUIItem auto_button_ = null;

		/// <summary>
		/// The sprite whose spriteId SetAutoButtonActive swaps. Its collection must contain both
		/// names below.
		/// </summary>
		[SerializeField]
		private tk2dSprite auto_button_sprite_ = null;

		/// <summary>
		/// Looked up with GetSpriteIdByName in auto_button_sprite_'s own collection whenever the
		/// auto state is set.
		/// </summary>
		[SerializeField]
		private string auto_button_active_sprite_name_ = string.Empty;

		[SerializeField]
		private string auto_button_inactive_sprite_name_ = string.Empty;

		// リセットオートボタン:

		[SerializeField]
		private tk2dUIItem reset_auto_button_ = null;

		// ブーストボタン:

		[SerializeField]
		private tk2dUIItem boost_button_ = null;

		[SerializeField]
		private tk2dSprite boost_button_sprite_ = null;

		/// <summary>
		/// These names are resolved against boost_button_sprite_'s collection, as with the auto
		/// button names.
		/// </summary>
		[SerializeField]
		private string boost_button_active_sprite_name_ = string.Empty;

		[SerializeField]
		private string boost_button_inactive_sprite_name_ = string.Empty;

		// ドロップアイテムオブジェクト移動先:

		[SerializeField]
		private Transform drop_item_object_destination_ = null;

		// コイン:

		[SerializeField]
		private TextMesh coin_number_ = null;

		/// <summary>
		/// Receives coin targets through Set and reports values through on_update, which Initialize
		/// points at OnCoinNumberUpdate.
		/// </summary>
		[SerializeField]
		private DelayNumberUpdater coin_delay_number_updater_ = null;

		// カード:

		[SerializeField]
		private TextMesh card_number_ = null;

		// ウェーブ数:

		[SerializeField]
		private TextMesh now_wave_number_ = null;

		[SerializeField]
		private TextMesh max_wave_number_ = null;

		// 制限ターン数:

		[SerializeField]
		private GameObject limit_turn_object_ = null;

		/// <summary>
		/// These numbers sit under limit_turn_object_, so they are only visible while
		/// SetLimitTurnActive(true) is in effect.
		/// </summary>
		[SerializeField]
		private TextMesh now_limit_turn_number_ = null;

		[SerializeField]
		private TextMesh max_limit_turn_number_ = null;

		/// <summary>
		/// メニューボタンを取得する
		/// </summary>
		public tk2dUIItem menu_button {
			get { return this.menu_button_; }
		}

		/// <summary>
		/// メニューボタンスプライトを取得する
		/// </summary>
		public tk2dSprite menu_button_sprite {
			get { return this.menu_button_sprite_; }
		}

		/// <summary>
		/// オートボタンを取得する
		/// </summary>
		public tk2dUIItem auto_button {
			get { return this.auto_button_; }
		}

		/// <summary>
		/// オートボタンスプライトを取得する
		/// </summary>
		public tk2dSprite auto_button_sprite {
			get { return this.auto_button_sprite_; }
		}

		/// <summary>
		/// リセットオートボタンを取得する
		/// </summary>
		public tk2dUIItem reset_auto_button {
			get { return this.reset_auto_button_; }
		}

		/// <summary>
		/// ブーストボタンを取得する
		/// </summary>
		public tk2dUIItem boost_button {
			get { return this.boost_button_; }
		}

		/// <summary>
		/// ブーストボタンスプライトを取得する
		/// </summary>
		public tk2dSprite boost_button_sprite {
			get { return this.boost_button_sprite_; }
		}

		/// <summary>
		/// コレクトアイテムオブジェクト移動先を取得する
		/// </summary>
		public Transform drop_item_object_destination {
			// Only exposed here; this class moves nothing to this transform itself.
			get { return this.drop_item_object_destination_; }
		}

		/// <summary>
		/// このウィンドウを初期化して構築する
		/// </summary>
		public void Initialize() {
			// コインの表示を更新
			this.coin_delay_number_updater_.on_update = this.OnCoinNumberUpdate;
			// The callback is assigned before SetDirect(0), so the updater has a target for its
			// reports from the reset onward.
			this.coin_delay_number_updater_.SetDirect(0);

			// カードの表示を更新
			this.SetCardNumber(0);

			// ボタンの状態を変更
			this.SetAutoButtonActive(false);
			// Both toggles start on their inactive sprite names.
			this.SetBoostButtonActive(false);
		}

		/// <summary>
		/// コインの数値を設定を行う
		/// </summary>
		/// <param name="number">設定する数値</param>
		public void SetCoinNumber(int number) {
			// Only hands the target to the updater. The visible text changes when the updater
			// calls OnCoinNumberUpdate.
			this.coin_delay_number_updater_.Set(number);
		}

		/// <summary>
		/// カードの数値を設定を行う
		/// </summary>
		/// <param name="number">設定する数値</param>
		public void SetCardNumber(int number) {
			// Written immediately, with no delayed counting, unlike coins.
			this.card_number_.text = number.ToString();
		}

		/// <summary>
		/// コイン数値の更新時に呼ばれる
		/// </summary>
		/// <param name="number">コイン数</param>
		private void OnCoinNumberUpdate(int number) {
			// The only place the coin text is set.
			this.coin_number_.text = number.ToString();
		}

		/// <summary>
		/// オートボタンのアクティブを設定する
		/// </summary>
		/// <param name="active">アクティブ</param>
		public void SetAutoButtonActive(bool active) {
			// For example, active true picks auto_button_active_sprite_name_ and converts it to an
			// id in the sprite's current collection.
			this.auto_button_sprite_.spriteId = this.auto_button_sprite_.GetSpriteIdByName(
				active ?
				this.auto_button_active_sprite_name_ :
				this.auto_button_inactive_sprite_name_);
		}

		/// <summary>
		/// ブーストボタンのアクティブを設定する
		/// </summary>
		/// <param name="active">アクティブ</param>
		public void SetBoostButtonActive(bool active) {
			this.boost_button_sprite_.spriteId = this.boost_button_sprite_.GetSpriteIdByName(
				active ?
				this.boost_button_active_sprite_name_ :
				this.boost_button_inactive_sprite_name_);
		}

		/// <summary>
		/// ウェーブの数値を設定を行う
		/// </summary>
		/// <param name="now">現在のウェーブ</param>
		/// <param name="max">最大のウェーブ</param>
		public void SetWaveNumber(int now, int max) {
			// Both values are shown as given. No check keeps now at or below max.
			this.now_wave_number_.text = now.ToString();
			this.max_wave_number_.text = max.ToString();
		}

		/// <summary>
		/// 制限ターン数のアクティブを設定する
		/// </summary>
		/// <param name="active">アクティブ</param>
		public void SetLimitTurnActive(bool active) {
			// Hides or shows the whole turn-limit group. The numbers keep their last text while
			// hidden.
			this.limit_turn_object_.SetActive(active);
		}

		/// <summary>
		/// 制限ターン数を設定する
		/// </summary>
		/// <param name="now">現在のターン数</param>
		/// <param name="max">制限ターン数</param>
		public void SetLimitTurnNumber(int now, int max) {
			// Same as the wave display: both values are written directly, with no range check.
			this.now_limit_turn_number_.text = now.ToString();
			this.max_limit_turn_number_.text = max.ToString();
		}
	}
}
