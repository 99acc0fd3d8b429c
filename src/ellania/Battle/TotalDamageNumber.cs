/*
 * Displays a damage total that counts up to each new value, holds, fades out and then hides
 * itself, optionally sliding to a new position meanwhile. The phases form a small state machine.
 * action_ points to CountupState, WaitState or FadeState, and Update advances one shared timer and
 * calls whichever state is current. When the fade finishes, on_end fires unless locked is true;
 * clearing the lock later fires it then.
 */
using UnityEngine;
using System;

namespace ellania.Battle
{
    // 合計ダメージの数字.
    public class TotalDamageNumber:MonoBehaviour
    {
        // 合計ダメージ.
        private int last_number_;
        /// <summary>
        /// Target value of the current count-up. ResetNumber sets it to -1, so the next Set starts
        /// a count-up even for 0.
        /// </summary>
        private int now_number_;
        private int display_number_;

        private float timer_;

        private Action action_;
        /// <summary>
        /// Becomes true when the fade completes and is cleared again by Set or ResetNumber; on_end
        /// fires only while it is true.
        /// </summary>
        private bool end_;

        private Transform this_transform_;
        private float move_timer_;
        private float move_time_;

        // スプライト数字.
        [SerializeField]
        private SpriteNumberLite sprite_number_;

        // ロック.
        bool locked_;

        // 表示時間 countup.
        [SerializeField]
        private float countup_time_ = 0.5f;
        // 待機時間.
        [SerializeField]
        private float wait_time_ = 0.5f;
        // フェード時間.
        [SerializeField]
        private float fade_time_ = 0.5f;
        // 色.
        private Color color_ = Color.white;
        Vector3 from_position_ = Vector3.zero;
        Vector3 to_position_ = Vector3.zero;

        public event Action<TotalDamageNumber> on_end;

        public bool locked
        {
            get { return locked_; }
            set { SetLocked(value); }
        }

        // 数字のリセット.
        public void ResetNumber()
        {
            now_number_ = -1;
            last_number_ = 0;
            display_number_ = 0;
            sprite_number_.number = display_number_;
            end_ = false;
        }

        // 色をセット.
        public void SetColor(Color color)
        {
            color_ = color;
            sprite_number_.color = color_;
        }

        // 数字をセット.
        public void Set(int number)
        {
            // Values above 9999999 are shown as 9999999. An unchanged value leaves the running
            // animation alone.
            number = Mathf.Min(number, 9999999);
            if (now_number_ != number)
            {
                now_number_ = number;
                // Counting restarts from the value currently shown, so a new Set during a count-up
                // continues from there instead of jumping.
                last_number_ = display_number_;
                gameObject.SetActive(true);
                sprite_number_.color = color_;
                timer_ = 0;
                action_ = CountupState;
                end_ = false;
                // Running the state once here shows the start value in the same frame rather than
                // the next one.
                action_();
            }
        }

        // 移動.
        public void MoveTo(Vector3 position, float time)
        {
            this_transform_ = transform;
            from_position_ = this_transform_.localPosition;
            to_position_ = position;
            move_timer_ = 0f;
            move_time_ = time;
            // A zero or negative time snaps straight to the target and leaves the move branch in
            // Update off.
            if (move_time_ <= 0f)
            {
                this_transform_.localPosition = to_position_;
            }
        }

        // Update.
        private void Update()
        {
            // タイマー加算.
            timer_ += Time.deltaTime;

            // 状態の実行.
            if (action_ != null)
            {
                action_();
            }

            // 移動.
            if (move_time_ > 0f)
            {
                move_timer_ += Time.deltaTime;
                float time = move_timer_ / move_time_;
                if (time >= 1f)
                {
                    time = 1f;
                    // 終了.
                    move_time_ = 0f;
                }
                this_transform_.localPosition = Vector3.Lerp(from_position_, to_position_, time);
            }
        }

        // ロック状態のセット.
        private void SetLocked(bool locked)
        {
            locked_ = locked;
            // Each time the lock is cleared after the fade has ended, on_end is raised again.
            CheckOnEndCallback();
        }

        // 終了時の呼び出しを確認.
        private void CheckOnEndCallback()
        {
            // 最終状態を迎えていて、ロックがかかっておらず、コールバックが登録された時に、呼ぶ.
            if (!locked_ && end_)
            {
                if (on_end != null)
                {
                    on_end(this);
                }
            }
        }

        // カウントアップ状態.
        private void CountupState()
        {
            bool end = false;
            if (timer_ >= countup_time_)
            {
                timer_ = countup_time_;
                end = true;
            }
            float time = timer_ / countup_time_;
            // Example: counting from 100 to 300 with countup_time_ 0.5, a timer of 0.25 shows
            // floor(100 + 200 x 0.5) = 200.
            display_number_ = Mathf.FloorToInt(last_number_ + (now_number_ - last_number_) * time);
            sprite_number_.number = display_number_;
            if (end)
            {
                timer_ = 0;
                action_ = WaitState;
                // Switching and calling the next state at once avoids losing a frame between
                // phases.
                action_();
            }
        }

        // 待機時間状態.
        private void WaitState()
        {
            if (timer_ >= wait_time_)
            {
                timer_ = 0;
                action_ = FadeState;
                action_();
            }
        }

        // フェード状態.
        private void FadeState()
        {
            if (timer_ < fade_time_)
            {
                float alpha = 1f - (timer_ / fade_time_);
                // The colour write is skipped when alpha has not changed.
                if (sprite_number_.color.a != alpha)
                {
                    Color color = color_;
                    color.a = alpha;
                    sprite_number_.color = color;
                }
            }
            else
            {
                // Deactivating stops Update, so nothing runs again until Set reactivates the
                // object.
                gameObject.SetActive(false);
                action_ = null;
                end_ = true;
                CheckOnEndCallback();
            }
        }
    }
}
