/*
 * Drives a timed tween. Each frame it advances a timer, maps timer/time through a timing function
 * and passes the result to the on_update_ handlers. When time runs out it either wraps or stops
 * and raises on_end_. The configuration methods return the same instance, so a caller can set up
 * and run it in one expression. It needs a timing function from StartTimer, AddComponent or
 * TimeFunc before it updates with a positive time. Wait lets a coroutine block until the component
 * is disabled.
 */
using UnityEngine;
using System;
using System.Collections;

namespace ellania.Battle
{
    // 時間で更新するコンポーネント.
    public class TimeUpdater : MonoBehaviour
    {
        // ループタイプ.
        public enum LoopType
        {
            kOnce,  // ループなし.
            kLoop,  // ループあり.
        }

        // 更新時処理.
        public event Action<float> on_update_;

        // 終了時処理.
        public event Action on_end_;

        // タイマー.
        private float timer_ = 0f;

        // 時間.
        [SerializeField]
        private float time_ = 0f;

        // 時間関数.
        private Func<float, float> time_func_ = null;

        // ループタイプ.
        [SerializeField]
        private LoopType loop_type_ = LoopType.kOnce;

        // 時間のスケール無視.
        [SerializeField]
        private bool unscaled_timer_ = false;

        // 機能終了時に処理をリセットする.
        [SerializeField]
        private bool reset_event_on_end_ = true;

        // 機能終了時にオブジェクトを破棄する.
        [SerializeField]
        private bool destroy_on_end_ = false;
        #region property

        public float timer
        {
            get { return timer_; }
            set { timer_ = value; }
        }

        public float time
        {
            get { return time_; }
            set { time_ = value; }
        }

        public LoopType loop_type
        {
            get { return loop_type_; }
            set { loop_type_ = value; }
        }

        public bool unscaled_timer
        {
            get { return unscaled_timer_; }
            set { unscaled_timer_ = value; }
        }

        public bool reset_event_on_end
        {
            get { return reset_event_on_end_; }
            set { reset_event_on_end_ = value; }
        }

        public bool destroy_on_end
        {
            get { return destroy_on_end_; }
            set { destroy_on_end_ = value; }
        }
        #endregion
        #region public method

        // 更新時処理の追加.
        public TimeUpdater OnUpdate(Action<float> action)
        {
            this.on_update_ += action;
            return this;
        }

        // 終了時処理の追加.
        public TimeUpdater OnEnd(Action action)
        {
            this.on_end_ += action;
            return this;
        }

        // 時間関数の設定.
        public TimeUpdater TimeFunc(Func<float, float> func)
        {
            time_func_ = func;
            return this;
        }

        // ループタイプの設定.
        public TimeUpdater Loop(LoopType type)
        {
            loop_type_ = type;
            return this;
        }

        // 時間のスケール無視.
        public TimeUpdater UnscaledTimer(bool value)
        {
            unscaled_timer_ = value;
            return this;
        }

        // タイマースタート.
        public TimeUpdater StartTimer()
        {
            return StartTimer(time_);
        }
        // タイマースタート.
        public TimeUpdater StartTimer(float time)
        {
            // Re-enabling lets Update run again after StopTimer or End. A timing function that is
            // already set is kept; otherwise linear is used.
            this.enabled = true;
            timer_ = 0;
            time_ = time;
            if (time_func_ == null)
            {
                time_func_ = ellania.Battle.TimeFunc.Liner;
            }
            return this;
        }

        // タイマーストップ.
        public void StopTimer()
        {
            this.enabled = false;
        }

        // 処理のリセット.
        public void ResetEvent()
        {
            on_update_ = null;
            on_end_ = null;
        }

        // 終了を待つ.
        public Coroutine Wait()
        {
            // Unity's overloaded equality makes this true for a destroyed component, so callers
            // get null instead of a coroutine.
            if (this == null)
            {
                return null;
            }
            // The wait runs on the BattleScene instance and yields one frame at a time until this
            // component is disabled.
            return BattleScene.instance.StartCoroutine(WaitCoroutine());
        }

        // 機能を追加する.
        public static TimeUpdater AddComponent(GameObject obj,float time)
        {
            TimeUpdater time_updater = obj.AddComponent<TimeUpdater>();
            time_updater.timer_ = 0;
            time_updater.time_ = time;
            time_updater.time_func_ = ellania.Battle.TimeFunc.Liner;
            time_updater.destroy_on_end_ = true;
            return time_updater;
        }
        #endregion
        // Update.
        private void Update()
        {
            // 時間が0以下ならば即終了.
            if (time_ <= 0)
            {
                End();
                return;
            }

            // タイマー更新.
            float delta_time = (unscaled_timer_) ? Time.unscaledDeltaTime : Time.deltaTime;
            timer_ += delta_time;
            // 時間が経過していた場合.
            if (timer_ >= time_)
            {
                switch (loop_type_)
                {
                    // ループなし.
                    case LoopType.kOnce:
                        // Clamping and passing progress 1 makes the last update land exactly on
                        // the end value even when the frame overshot; for example, a Lerp reaches
                        // its target.
                        timer_ = time_;
                        if (on_update_ != null)
                            on_update_(time_func_(1f));
                        // 機能終了.
                        End();
                        return;

                    // ループあり: 時間を数え直す.
                    case LoopType.kLoop:
                        // Looping drops any overshoot and restarts at progress 0; the handlers
                        // still get this frame's call below.
                        timer_ = 0;
                        break;
                }
            }
            // 処理の実行.
            if (on_update_ != null)
            {
                on_update_(time_func_(timer_ / time_));
            }
        }

        // 機能の終了.
        private void End()
        {
            // 機能の停止.
            this.enabled = false;
            // 処理の実行.
            Action end_action = on_end_;
            // 処理のリセット.
            if (reset_event_on_end_)
            {
                ResetEvent();
            }
            if (end_action != null)
            {
                // on_end runs after the ended handlers are reset and before the component is
                // destroyed, so it can still restart this updater with new handlers.
                end_action();
            }
            // オブジェクトの破棄.
            if (destroy_on_end_ && !this.enabled)
            {
                // Only this component is removed, not its GameObject.
                Destroy(this);
            }
        }

        // 終了を待つコルーチン.
        private IEnumerator WaitCoroutine()
        {
            while (this.enabled)
            {
                yield return null;
            }
        }
    }
}
