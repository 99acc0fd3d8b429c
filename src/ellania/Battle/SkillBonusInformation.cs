/*
 * Tracks a run of hits between StartCount and EndCount and shows a percentage bonus, a combo count
 * and the accumulated damage, driven by a ManualUpdater instead of Unity's Update. Initialize
 * registers with the updater and stores the pool and settings, so it must precede StartCount.
 * StartCount snapshots the party's hit count and subscribes to hit-count changes and to each
 * character's on_attacked; EndCount removes those subscriptions. Each hit change recomputes the
 * bonus: a rise spawns a floating +n% copy from the pool, while ManualUpdate counts the displayed
 * value toward the new target. StartEndAnimationCoroutine shrinks the panel, plays the line
 * slides, then deactivates the object and restores its transform.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Battle {
	/// <summary>
	/// スキル間の時間を計測して色々な場所に書き込む
	/// </summary>
	public class SkillBonusInformation : ManualUpdateMonoBehaviour {
		/// <summary>
		/// 単純な横移動アニメーションデータ
		/// </summary>
		[Serializable]
		public class LineAnimationData {
			/// <summary>
			/// 背景
			/// </summary>
			public SkillSuperCooperationSlideAnimation background_ = null;

			/// <summary>
			/// 光
			/// </summary>
			public SkillSuperCooperationSlideAnimation light_ = null;
		}

		// プレハブプール:
		private PathologicalGames.SpawnPool prefab_pool_ = null;

		// 設定:
		private Settings settings_ = null;

		// パーティ:
		private Party party_ = null;

		// キャラ:
		private Character character_ = null;

		// ボーナスレート値:
		private int bonus_rate_value_ = 0;
		/// <summary>
		/// Set to the currently displayed value when a new target arrives, so counting starts from
		/// what is on screen. While it equals bonus_rate_value_, ManualUpdate does nothing.
		/// </summary>
		private int bonus_rate_last_value_ = 0;
		/// <summary>
		/// The value actually shown on bonus_rate_. It lags bonus_rate_value_ during the count
		/// animation.
		/// </summary>
		private int bonus_rate_display_value_ = 0;

		// ボーナスレート値のカウントアニメーション時間:
		[SerializeField]
		private float bonus_rate_count_animation_time_ = 0.5f;

		// ボーナスレート値のカウントアニメーションタイマー:
		private float bonus_rate_count_animation_timer_ = 0.0f;

		// ボーナスレートオブジェクト:
		[SerializeField]
		private SkillBonusRate bonus_rate_ = null;

		// Xchainコンボ情報オブジェクト:
		[SerializeField]
		private GameObject combo_information_root_ = null;

		// Xchainコンボ数値:
		[SerializeField]
		private SpriteNumberLite combo_number_ = null;

		// Xchainダメージ数値:
		[SerializeField]
		private SpriteNumberLite damage_number_ = null;

		// ヒットエフェクト:
		[SerializeField]
		private GameObject hit_effect_ = null;

		// 終了アニメーション:
		[SerializeField]
		private LineAnimationData[] animations_ = null;

		// 終了アニメーション位置:
		[SerializeField]
		private Vector3 end_animation_position_ = Vector3.zero;

		// 終了アニメーションスケール:
		[SerializeField]
		private Vector3 end_animation_scale_ = Vector3.one;

		// 当たり時のヒットカウント:
		private int start_hit_count_ = 0;

		// ダメージ:
		private int total_damage_ = 0;

		/// <summary>
		/// 初期化を行う
		/// </summary>
		/// <param name="updater">更新オブジェクト</param>
		/// <param name="prefab_pool">プレハブプール</param>
		/// <param name="settings">設定</param>
		public void Initialize(ManualUpdater updater, PathologicalGames.SpawnPool prefab_pool, Settings settings) {
			// 更新オブジェクトに登録する
			updater.RegisterObject(this);

			// スライドアニメーション:
			foreach (var animation_data in this.animations_) {
				// 背景
				animation_data.background_.Initialize(updater);

				// 光
				animation_data.light_.Initialize(updater);
			}

			// プレハブプール:
			this.prefab_pool_ = prefab_pool;

			// 設定
			this.settings_ = settings;

			// オブジェクト:
			this.combo_information_root_.SetActive(false);
			// The combo info and hit effect stay hidden until the first hit-count change.
			this.hit_effect_.SetActive(false);

			// スライドアニメーションを非表示にする
			this.HideAnimations();
		}

		/// <summary>
		/// カウント開始
		/// </summary>
		/// <param name="party">パーティ</param>
		public void StartCount(Party party) {
			// 当たり時のヒット数
			this.party_ = party;
			// Baseline for the combo count shown later as hit_count minus this value. EndCount
			// unsubscribes from whatever party_ holds, so each StartCount needs its EndCount
			// before the next StartCount.
			this.start_hit_count_ = this.party_.hit_count;
			// Damage totals restart from zero for each count.
			this.total_damage_ = 0;

			// ヒットカウントが変更された時
			this.party_.on_change_hit_count += this.OnChangeHitCount;

			// キャラ:
			this.character_ = null;

			// レートの処理:
			this.SetDirectBonusRate(this.CalculateBonusRateValue());

			// イベント:
			this.SetCharacterAttakedEvent();

			// ダメージ
			this.damage_number_.number = 0;

			// 情報
			this.combo_information_root_.SetActive(false);
			// Cleared again, so a previous count's info does not linger until the first new hit.
			this.hit_effect_.SetActive(false);

			// スライドアニメーションを非表示にする
			this.HideAnimations();
		}

		/// <summary>
		/// カウント終了
		/// </summary>
		public void EndCount() {
			// 情報
			this.combo_information_root_.SetActive(false);
			// Only the info and effect are hidden. The bonus rate display and any slide animations
			// are left as they are.
			this.hit_effect_.SetActive(false);

			// ヒットカウントが変更された時
			this.party_.on_change_hit_count -= this.OnChangeHitCount;

			// イベント:
			this.ResetCharacterAttakedEvent();
		}

		/// <summary>
		/// スキルを使用したキャラクターを設定する
		/// </summary>
		/// <param name="character">キャラクター</param>
		public void SetCharacter(Character character) {
			// キャラクター
			this.character_ = character;

			// ボーナスレートを設定する
			this.SetBonusRate(this.CalculateBonusRateValue());
		}

		/// <summary>
		/// 終了アニメーションコルーチンを開始する
		/// </summary>
		/// <returns>コルーチン</returns>
		public ManualUpdateCoroutine StartEndAnimationCoroutine() {
			// Runs on the manual updater; the caller can yield on the returned coroutine to wait
			// for the whole end sequence.
			return this.StartManualUpdateCoroutine(this.EndAnimationCoroutine());
		}

		/// <summary>
		/// ボーナスレートの値を計算する
		/// </summary>
		/// <returns>ボーナスレートの値</returns>
		private int CalculateBonusRateValue() {
			// 合計レート
			float rate = 1.0f;

			// ヒット数による追加レート
			if (this.party_.hit_count > 0) {
				// Hit counts of 0 or 1 add nothing. For example, hit_count_rate_ 0.25 with 2 hits
				// gives 1.25.
				rate += this.settings_.hit_count_rate_ * (this.party_.hit_count - 1);
			}

			// Xchainボーナス値
			float xchain_rate = 1.0f;
			// The chain multiplier applies only after SetCharacter, because StartCount clears
			// character_.
			if (this.character_ != null) {
				// Continuing the example, a multiplier of 2.0 gives 2.5, which the floor of (2.5 -
				// 1) × 100 turns into 150. A product below 1 yields a negative value.
				xchain_rate = this.character_.CalculateCaltavanChainBonusRate();
			}

			// 合計レート
			float plus_rate = rate * xchain_rate;

			// 割合に変える
			return Mathf.FloorToInt((plus_rate - 1.0f) * 100.0f);
		}

		/// <summary>
		/// ボーナスレートを設定する
		/// </summary>
		/// <param name="value">値</param>
		private void SetBonusRate(int value) {
			// ボーナス割合が上がった値
			int plus_rate = value - this.bonus_rate_value_;

			// 追加割合が0以上
			if (plus_rate > 0) {
				// 割合変更オブジェクトを追加する
				this.SpawnChangeRateObject(plus_rate);
			}

			// ボーナス割合を設定:

			// ボーナス割合	
			this.bonus_rate_value_ = value;

			// ボーナス割合(前の値)
			this.bonus_rate_last_value_ = this.bonus_rate_display_value_;

			// ボーナス割合のカウントアニメーションタイマー
			this.bonus_rate_count_animation_timer_ = 0.0f;
		}

		/// <summary>
		/// ボーナスレートを設定する(アニメーション無し)
		/// </summary>
		/// <param name="value">値</param>
		private void SetDirectBonusRate(int value) {
			// ボーナス割合	
			this.bonus_rate_value_ = value;

			// ボーナス割合(前の値)
			this.bonus_rate_last_value_ = this.bonus_rate_value_;

			// ボーナス割合(表示用)
			this.bonus_rate_display_value_ = this.bonus_rate_value_;

			// レートオブジェクトに設定する
			this.bonus_rate_.Set(this.bonus_rate_display_value_);
		}

		/// <summary>
		/// 割合の変更オブジェクトを生成する
		/// </summary>
		/// <param name="value">値</param>
		private void SpawnChangeRateObject(int value) {
			// プールから取得
			Transform instance = this.prefab_pool_.Spawn("SkillBonusRate");

			// コンポーネント
			SkillBonusRate bonus_rate = instance.GetComponent<SkillBonusRate>();

			// 値を設定する
			bonus_rate.Set(value);

			// オイラー角
			Vector3 euler = new Vector3(0.0f, 0.0f, -0.1f);

			// 終了位置
			Vector3 to_position = this.bonus_rate_.transform.position + euler;

			// 開始位置
			Vector3 from_position = to_position + new Vector3(0.0f, 40.0f, 0.0f);

			// 初期値を設定する
			instance.position = from_position;
			// The copy starts 40 units above bonus_rate_ and takes its rotation. Over 0.5 s it
			// slides down to bonus_rate_'s position, offset -0.1 in z.
			instance.rotation = this.bonus_rate_.transform.rotation;

			// 色
			Color from_color = bonus_rate.color;
			// The copy fades from its current color to the same color with zero alpha.
			Color to_color = from_color;
			// The completion callback restores from_color before despawning, so a reused pool
			// instance starts opaque.
			to_color.a = 0.0f;

			// アニメーションさせる
			this.StartManualUpdateCoroutine(ManualUpdateCoroutineTimer.New(0.5f, (float time) => {
				// 位置を補間させる
				instance.position = Vector3.Lerp(from_position, to_position, time);

				// 色を補間させる
				bonus_rate.color = Color.Lerp(from_color, to_color, time);
			}, () => {
				// 非アクティブにする
				instance.gameObject.SetActive(false);

				// 色を元に戻す
				bonus_rate.color = from_color;

				// プールから削除する
				this.prefab_pool_.Despawn(instance);
			}));
		}

		/// <summary>
		/// キャラクターが攻撃された時のイベントを取得する
		/// </summary>
		private void SetCharacterAttakedEvent() {
			// Adds OnCharacterAttacked to every character currently in the party.
			foreach (var character in this.party_.characters) {
				character.on_attacked += this.OnCharacterAttacked;
			}
		}

		/// <summary>
		/// キャラクターが攻撃された時のイベントを解除する
		/// </summary>
		private void ResetCharacterAttakedEvent() {
			// Removes the handler from the characters present at EndCount time.
			foreach (var character in this.party_.characters) {
				character.on_attacked -= this.OnCharacterAttacked;
			}
		}

		/// <summary>
		/// スライドアニメーションを非表示にする
		/// </summary>
		private void HideAnimations () {
			// Every entry needs both background_ and light_ assigned. EndAnimationCoroutine uses
			// entries 0, 1 and 2 when hits occurred.
			for (int i = 0; i < this.animations_.Length; ++i) {
				// アニメーションデータ:
				LineAnimationData animation_data = this.animations_[i];

				// 非アクティブにする:

				// 背景
				animation_data.background_.gameObject.SetActive(false);

				// 光
				animation_data.light_.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// 更新を行う
		/// </summary>
		public override void ManualUpdate(float delta_time) {
			// ボーナスレートが変更されている場合
			if (this.bonus_rate_value_ != this.bonus_rate_last_value_) {
				// アニメーション処理:
				this.bonus_rate_count_animation_timer_ += delta_time;

				// アニメーション処理終了
				if (this.bonus_rate_count_animation_timer_ >= this.bonus_rate_count_animation_time_) {
					// Once the timer reaches the duration, the display snaps to the target and
					// last is set equal to it, which stops further counting. For example, with
					// last 20, target 50 and duration 0.5, a timer of 0.25 shows floor(35) = 35,
					// and 0.5 shows 50.
					this.SetDirectBonusRate(this.bonus_rate_value_);
					// Returning here skips the interpolation for this frame.
					return;
				}

				// 比
				float rate = this.bonus_rate_count_animation_timer_ / this.bonus_rate_count_animation_time_;

				// レートを計算
				this.bonus_rate_display_value_ = Mathf.FloorToInt(Mathf.Lerp((float)this.bonus_rate_last_value_, (float)this.bonus_rate_value_, rate));

				// レートの数値を設定する
				this.bonus_rate_.Set(this.bonus_rate_display_value_);
			}
		}

		/// <summary>
		/// ヒットカウントが変更された時に呼ばれる
		/// </summary>
		private void OnChangeHitCount() {
			// 数値を変更する
			int combo_count = Mathf.Min(this.party_.hit_count - this.start_hit_count_, 999);
			// The displayed combo is capped at 999. A start of 10 with hit_count 15 shows 5.
			this.combo_number_.number = combo_count;

			// ボーナスレートを計算し直す
			this.SetBonusRate(this.CalculateBonusRateValue());

			// 情報を表示する
			this.combo_information_root_.SetActive(true);

			// エフェクトを一度非表示にして表示させる
			this.hit_effect_.SetActive(false);
			// The effect is deactivated and then reactivated, so components that start on
			// activation run again on every hit even if it was already active.
			this.hit_effect_.SetActive(true);
		}

		/// <summary>
		/// キャラクターが攻撃された時に呼ばれる
		/// </summary>
		/// <param name="damage">ダメージ</param>
		private void OnCharacterAttacked(int damage) {
			// 1以上ならば
			if (damage > 0) {
				// 合計ダメージ量
				int total_damage = this.total_damage_ + damage;

				// overflow品対策
				if (total_damage < 0) total_damage = int.MaxValue;

				// 現在値と違う場合、表示する数値と画像を更新する
				if (this.total_damage_ != total_damage) {
					// Damage of zero or less is ignored. A sum that wraps negative is held at
					// int.MaxValue; once there, further hits produce the same total, so nothing is
					// rewritten.
					this.total_damage_ = total_damage;
					this.damage_number_.number = this.total_damage_;
				}
			}
		}

		/// <summary>
		/// 終了アニメーションコルーチン
		/// </summary>
		/// <returns>コルーチン</returns>
		private IEnumerator EndAnimationCoroutine() {
			// このトランスフォーム
			Transform this_transform = this.transform;

			// 初期値
			Vector3 first_position = this_transform.localPosition;
			// The starting position and scale are captured so they can be restored after the
			// object is hidden.
			Vector3 first_scale = this_transform.localScale;

			// 位置と大きさを最小にしていく
			yield return this.StartManualUpdateCoroutine(ManualUpdateCoroutineTimer.New(0.2f, TimeFunc.OutQuad, (float time) => {
				// アニメーションさせる
				this_transform.localPosition = Vector3.Lerp(first_position, this.end_animation_position_, time);
				// The panel eases over 0.2 s with OutQuad toward end_animation_position_ and
				// end_animation_scale_.
				this_transform.localScale = Vector3.Lerp(first_scale, this.end_animation_scale_, time);
			}));

			// アニメーションコルーチンを格納するリスト
			List<ManualUpdateCoroutine> coroutine_list = new List<ManualUpdateCoroutine>();

			// 最初のライン
			coroutine_list.Add(this.StartManualUpdateCoroutine(this.LineAnimationCoroutine(this.animations_[0])));

			// ヒット数が変更されている場合、アニメーションを追加する
			if (this.party_.hit_count > this.start_hit_count_) {
				// 0.05f 秒待機
				yield return new ManualUpdateCoroutineWait(0.05f);

				// ライン追加
				coroutine_list.Add(this.StartManualUpdateCoroutine(this.LineAnimationCoroutine(this.animations_[1])));

				// 0.05f 秒待機
				yield return new ManualUpdateCoroutineWait(0.05f);

				// ライン追加
				coroutine_list.Add(this.StartManualUpdateCoroutine(this.LineAnimationCoroutine(this.animations_[2])));
			}

			// アニメーションが終了するまで待機する
			for (int i = 0; i < coroutine_list.Count; ++i) {
				// The lines already run side by side, so waiting on each in turn ends when the
				// slowest finishes.
				yield return coroutine_list[i];
			}

			// 1秒待機
			yield return new ManualUpdateCoroutineWait(1.0f);

			// このオブジェクトを非アクティブにする
			this.gameObject.SetActive(false);

			// このトランスフォームを初期値に戻す
			this_transform.localPosition = first_position;
			// The transform is restored after deactivation, so the next activation shows the
			// original layout. Something else must reactivate the object.
			this_transform.localScale = first_scale;
		}

		/// <summary>
		/// 単純な横移動アニメーションコルーチン
		/// </summary>
		/// <param name="line_animation_data">単純な横移動アニメーションデータ</param>
		/// <returns>コルーチン</returns>
		private IEnumerator LineAnimationCoroutine(LineAnimationData line_animation_data) {
			// 背景
			var background = line_animation_data.background_;

			// 表示する
			background.gameObject.SetActive(true);

			// アニメーションさせる
			background.time = 0.1f;
			// Each slide plays for 0.1 s. The loop treats the component turning disabled as the
			// end of the slide.
			background.Set();

			// アニメーションが終了するまで待機する
			while (background.enabled) yield return null;

			// 0.1f 秒待機する
			yield return new ManualUpdateCoroutineWait(0.1f);

			// 光
			var light = line_animation_data.light_;

			// 表示する
			light.gameObject.SetActive(true);

			// アニメーションさせる
			light.time = 0.1f;
			// The light slides the same way and is hidden afterward, while the background stays
			// visible until HideAnimations runs.
			light.Set();

			// アニメーションが終了するまで待機する
			while (light.enabled) yield return null;

			// 光を非表示にする
			light.gameObject.SetActive(false);
		}
	}
}
