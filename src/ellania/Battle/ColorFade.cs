/*
 * Fades everything under this object between colours over time. A ColorController recolours the
 * targets, and a TimeUpdater supplies progress from 0 to 1. Initialize must run once before any
 * fade; it adds both components, caches the colour targets and hooks TimeFunction to the updater.
 * Each FadeTo records the controller's current colour and the goal and restarts the timer, and
 * every update lerps between the two.
 */
using UnityEngine;

namespace ellania.Battle
{
    // 色フェード.
    public class ColorFade : MonoBehaviour
    {
        // 初期化済フラグ.
        private bool initialized_ = false;

        // 色コントローラ.
        private ColorController color_controller_;

        // 時間更新.
        private TimeUpdater time_updater_;

        // 時間.
        [SerializeField]
        private float time_ = 0.5f;

        // 開始と終了の色.
        private Color from_;
        private Color to_;

        public ColorController color_controller
        {
            get { return color_controller_; }
        }

        public TimeUpdater time_updater
        {
            get { return time_updater_; }
        }

        public Color color
        {
            get { return color_controller_.color; }
            set { color_controller_.color = value; }
        }

        // 初期化.
        public void Initialize()
        {
            if (!initialized_)
            {
                initialized_ = true;
                // 色コントローラーの紐付け.
                color_controller_ = gameObject.AddComponent<ColorController>();
                color_controller_.CacheControlTargets();
                // 時間制御スクリプトの追加.
                time_updater_ = gameObject.AddComponent<TimeUpdater>();
                // Keeping handlers after the timer ends lets TimeFunction stay subscribed for
                // every later fade, instead of being cleared by the first one.
                time_updater_.reset_event_on_end = false;
                time_updater_.on_update_ += TimeFunction;
            }
        }

        // フェードイン.
        public void Fadein()
        {
            Fadein(time_);
        }
        // フェードイン.
        public void Fadein(float time)
        {
            Color color = color_controller_.color;
            // Only alpha changes; the RGB of the last colour set on the controller is kept.
            color.a = 1;
            FadeTo(color, time);
        }

        // フェードアウト.
        public void Fadeout()
        {
            Fadeout(time_);
        }
        // フェードアウト.
        public void Fadeout(float time)
        {
            Color color = color_controller_.color;
            color.a = 0;
            FadeTo(color, time);
        }

        // フェードで色を変更.
        public void FadeTo(Color color)
        {
            FadeTo(color, time_);
        }
        // フェードで色を変更.
        public void FadeTo(Color color, float time)
        {
            // 開始と終了の色を保存.
            from_ = color_controller_.color;
            to_ = color;
            // タイマーのスタート.
            time_updater_.StartTimer(time);
        }

        // フェードでの色の変更の終了を待つ.
        public Coroutine Wait()
        {
            return time_updater_.Wait();
        }

        // 時間の関数.
        private void TimeFunction(float time)
        {
            // The timing function is linear unless one was set, so fading alpha from 1 to 0 over
            // 0.5 seconds gives alpha 0.5 at 0.25 seconds.
            color_controller_.color = Color.Lerp(from_, to_, time);
        }
    }
}
