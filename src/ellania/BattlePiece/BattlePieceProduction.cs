/*
 * Animates an experience gauge from a before state to an after state, counting level-ups on the
 * way. startExperience stores both states and adds barMoveingAction to the updateAction_ event,
 * and Update fires that event once every one_action_time_ seconds. Each step takes itself off the
 * event and adds the next one. The bar fills toward target_value_. levelUpStartAction bumps the
 * level and resets the bar, and levelUpLoopAction pauses. Once the final level and ratio are
 * reached, endStartAction and endLoopAction wait end_time_ before sending _pushOk. _push skips
 * ahead by removing every step and sending _pushOk at once.
 */
using UnityEngine;
using ellania;

namespace ellania.BattlePiece
{
	/// <summary>
	/// バトルピース
	/// </summary>
	public class ExpGaugeData
	{
		public int level;
		
		/// <summary>
		/// exp is the progress within the current level and next_exp is what remains, so the gauge
		/// ratio is exp / (exp + next_exp).
		/// </summary>
		public int exp;
		
		public int next_exp;
	}
	public class BattlePieceProduction : MonoBehaviour
	{
		/// <summary>
		/// 経験値ゲージ
		/// </summary>
		[SerializeField]
		private tk2dUIProgressBar	progress_bar_;

		/// <summary>
		/// ゲージ加算速度
		/// </summary>
		[SerializeField]
		private float				bar_move_speed_ = 0.01f;

		/// <summary>
		/// 全体の経過時間
		/// </summary>
		private float				all_timer_ = 0.0f;

		/// <summary>
		/// 演出ごとの経過時間
		/// </summary>
		private float				sub_timer_ = 0.0f;

		/// <summary>
		/// レベルアップの待ち時間
		/// </summary>
		private float				levelup_wait_time_ = 0.2f;

		/// <summary>
		/// 1回のアクション時間
		/// </summary>
		private float				one_action_time_ = 0.02f;

		/// <summary>
		/// 最大レベル
		/// </summary>
		private int max_level;

		/// <summary>
		/// 戦闘用ピーストップクラス
		/// </summary>
		private BattlePieceTop piece_top;

		/// <summary>
		/// 更新関数
		/// </summary>
		private event System.Action	updateAction_;

		/// <summary>
		/// 最初のゲージのデータ
		/// </summary>
		private ExpGaugeData before_data_ = new ExpGaugeData();

		/// <summary>
		/// The state the gauge ends at.
		/// </summary>
		private ExpGaugeData after_data_ = new ExpGaugeData();

		/// <summary>
		/// レベルアップ回数
		/// </summary>
		private int level_count_;

		/// <summary>
		/// ゲージ進行度
		/// </summary>
		private float target_value_;

		/// <summary>
		/// ゲージ進行度
		/// </summary>
		private float now_value_;

		/// <summary>
		/// 経験値増加演出
		/// </summary>
		/// <param name="in_before">加算前の情報</param>
		/// <param name="in_after">加算後の情報</param>
		public void startExperience(ExpGaugeData in_before, ExpGaugeData in_after)
		{
			before_data_ = in_before;
			after_data_ = in_after;
			piece_top = BattlePieceMain.instance.battle_piece_top;
			level_count_ = 0;
			// setCalculateExp runs with level_count_ at 0, so the bar starts at the before ratio.
			setCalculateExp ();
			max_level = BattlePieceMain.instance.battle_piece_top.piece_training.getMaxLevel ();
			BattlePieceMain.instance.battle_piece_top.piece_training.NextExpFontGray ();
			updateAction_ += barMoveingAction;
		}

		/// <summary>
		///  経験値増加演出終了
		/// </summary>
		public void resetUpdateAction()
		{
			updateAction_ -= barMoveingAction;
			updateAction_ -= levelUpStartAction;
			updateAction_ -= levelUpLoopAction;
			updateAction_ -= endStartAction;
			updateAction_ -= endLoopAction;
		}

		/// <summary>
		/// ゲージ更新
		/// </summary>
		public void setBarExp()
		{
			float exp;
			// For example, exp 30 and next_exp 70 give 0.3. At max_level the bar is forced full
			// instead.
			exp = after_data_.exp / ((float)after_data_.exp + after_data_.next_exp);
			if (after_data_.level >= max_level)
			{
				exp = 1.0f;
			}
			progress_bar_.Value = exp;
		}
		/// <summary>
		/// 毎フレーム
		/// </summary>
		private void Update()
		{
			// The timer counts only since the last tick. With one_action_time_ at 0.02 and 60 fps
			// frames of about 0.0167 seconds, the action runs on about every second frame.
			all_timer_ += Time.deltaTime;
			if(one_action_time_ <= all_timer_)
			{
				all_timer_ = 0;
				if(updateAction_ != null)
				{
					updateAction_();
				}
			}
		}

		/// <summary>
		/// ゲージ移動中
		/// </summary>
		private void barMoveingAction()
		{
			// The gauge ends only when the ratio has caught up and the level count has reached the
			// after level. Until then a full bar starts a level-up.
			if(now_value_ >= target_value_ && before_data_.level + level_count_ >= after_data_.level )
			{
				updateAction_ -= barMoveingAction;
				updateAction_ += endStartAction;
				BattlePieceMain.instance.battle_piece_top.piece_training.NextExpFontBlack();
				BattlePieceMain.instance.battle_piece_top.piece_training.updateExp ();
				BattlePieceMain.instance.battle_piece_top.piece_training.setTextDescription (after_data_.level);
			}
			else if(now_value_ >= 1)
			{
				updateAction_ -= barMoveingAction;
				updateAction_ += levelUpStartAction;
			}
			else
			{
				// At bar_move_speed_ 0.01 per tick, going from 0.3 to 1.0 takes 70 ticks, about
				// 1.4 seconds at 0.02 seconds per tick. The clamp stops at the target exactly.
				now_value_ += bar_move_speed_;
				if(now_value_ > target_value_)
				{
					now_value_ = target_value_;
				}
			}
			// Once the shown level reaches max_level, the bar is pinned full and the next exp text
			// is set to 0 on every tick.
			if(before_data_.level + level_count_ >= max_level)
			{
				now_value_ = 1.0f;
				BattlePieceMain.instance.battle_piece_top.piece_training.setTextNextExp(0);
			}
			progress_bar_.Value = now_value_/1.0f;
		}

		/// <summary>
		/// レベルアップ開始
		/// </summary>
		private void levelUpStartAction()
		{
			BattlePieceMain.instance.playSe ("common_userrankup_2");
			sub_timer_ = 0;
			// The count is bumped before setCalculateExp, so the new bar starts at 0 and aims at
			// 1.0 or at the final ratio.
			level_count_++;
			setCalculateExp ();
			BattlePieceMain.instance.battle_piece_top.piece_training.setTextLevel (before_data_.level + level_count_);
			progress_bar_.Value = 1.0f;
			updateAction_ -= levelUpStartAction;
			updateAction_ += levelUpLoopAction;
		}

		/// <summary>
		/// レベルアップ中
		/// </summary>
		private void levelUpLoopAction()
		{
			// Only the current frame's deltaTime is added, once per tick. At 60 fps with a tick
			// every second frame, 0.2 is reached after 12 ticks, about 0.4 seconds.
			sub_timer_ += Time.deltaTime;
			if(levelup_wait_time_ <= sub_timer_)
			{
				sub_timer_ = 0;
				updateAction_ -= levelUpLoopAction;
				updateAction_ += barMoveingAction;
			}
		}
		
		private float end_time_ = 0.5f;

		/// <summary>
		/// 領域が超えた場合の補正を行う
		/// </summary>
		private void endStartAction()
		{
			// This spends one tick resetting the timer before the end wait begins.
			sub_timer_ = 0;
			updateAction_ -= endStartAction;
			updateAction_ += endLoopAction;
		}

		/// <summary>
		/// 領域超え演出
		/// </summary>
		private void endLoopAction()
		{
			sub_timer_ += Time.deltaTime;
			if(end_time_ <= sub_timer_)
			{
				sub_timer_ = 0;
				updateAction_ -= endLoopAction;
				// _pushOk is sent by message name to the top screen's listener, which ends the
				// gauge animation.
				piece_top.event_lisnener.SendMessage("_pushOk");
			}
		}
		/// <summary>
		/// ゲージ変化計算
		/// </summary>
		private void setCalculateExp()
		{
			setCalculateNowExp ();
			setCalculateTargetExp ();
		}

		/// <summary>
		/// 今のゲージ割合を計算
		/// </summary>
		private void setCalculateNowExp()
		{
			// Only the first segment starts from the before ratio, and every later level starts
			// from an empty bar.
			if(level_count_ == 0)
			{
				now_value_ = before_data_.exp / ((float)before_data_.exp + (float)before_data_.next_exp);
			}
			else
			{
				now_value_ = 0;
			}
			progress_bar_.Value = now_value_;
		}

		/// <summary>
		/// 目標のゲージ割合を計算
		/// </summary>
		private void setCalculateTargetExp()
		{
			// For example, with before level 3 and after level 5, the target is 1.0 while
			// level_count_ is 0 or 1, and becomes the after ratio at 2.
			if(before_data_.level + level_count_ < after_data_.level )
			{
				target_value_ = 1.0f;
			}
			else
			{
				target_value_=  after_data_.exp / ((float)after_data_.exp + (float)after_data_.next_exp);
			}
		}

		/// <summary>
		/// 演出スキップしていいぞの合図を送る
		/// </summary>
		private void _push()
		{
			// This restores the next exp text color that startExperience grayed, then removes
			// every step so that Update stops driving the gauge.
			BattlePieceMain.instance.battle_piece_top.piece_training.NextExpFontBlack();
			resetUpdateAction ();
			piece_top.event_lisnener.SendMessage ("_pushOk");
		}
	}
}
