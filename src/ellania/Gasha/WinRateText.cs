/*
 * Shows the battle win rate after a draw. On enable it takes the previous rate, saved before the
 * request, and the new rate from the latest response, both divided by 100. It then fades the text
 * in, counts up, holds it for display_time_ seconds, fades out and deactivates itself. Each enable
 * restarts the sequence from WaitAppear.
 */
using UnityEngine;

namespace ellania.Gasha
{
    public class WinRateText : MonoBehaviour {
        [SerializeField]
        private string  message_        = "勝利確率：{0}％";
        [SerializeField]
        private float   display_time_   = 2.0f;

        private enum State {
            Init,
            WaitAppear,
            CountUp,
            Main,
            WaitEnd
        }

        private State                       state_;
        private int                         now_rate_;
        private int                         target_rate_;

        private TextMeshAlphaAnimation      anim_;
        private TextMesh                    text_;

        private float                       counter_    = 0.0f;

        private void Awake() {
            anim_ = gameObject.GetComponent<TextMeshAlphaAnimation>();
            text_ = gameObject.GetComponent<TextMesh>();
        }

        private void OnEnable() {
            // Integer division drops the remainder, e.g. a stored 5678 is shown as 56.
            now_rate_ = Singleton<AnimGashaDirection>.instance.prev_win_rate / 100;
            target_rate_ = Singleton<AnimGashaDirection>.instance.result_data.gasha_exec_response_.battle_gacha_result.win_rate / 100;
            state_ = State.WaitAppear;
            counter_ = 0.0f;
            updateText();
            anim_.play();
        }

        private void Update() {
            switch (state_) {
            case State.WaitAppear:
                if (anim_.isEnd()) {
                    state_ = State.CountUp;
                }
                break;
            // Adds one point per frame, so a jump from 40 to 56 takes 16 frames. If the new rate
            // is equal or lower, the value shown settles on the target after one step.
            case State.CountUp:
                now_rate_ += 1;
                if (now_rate_ >= target_rate_) {
                    now_rate_ = target_rate_;
                    state_ = State.Main;
                }
                updateText();
                break;
            case State.Main:
                // counter_ sums frame times. E.g. with display_time_ 2, the fade out starts on the
                // first frame at or past 2 seconds.
                counter_ += Time.deltaTime;
                if (counter_ >= display_time_) {
                    anim_.reverse();
                    state_ = State.WaitEnd;
                }
                break;
            case State.WaitEnd:
                if (anim_.isEnd()) {
                    // Init has no case in Update, so nothing happens until OnEnable starts the
                    // sequence again.
                    state_ = State.Init;
                    gameObject.SetActive(false);
                }
                break;
            }
        }

        private void updateText() {
            // now_rate_ fills the {0} placeholder in message_.
            text_.text = string.Format(message_, now_rate_);
        }
    }
}
