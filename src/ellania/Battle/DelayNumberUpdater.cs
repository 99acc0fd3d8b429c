/*
 * Counts a shown number toward a target over delay_time_ seconds, calling on_update only when the
 * rounded value changes; Set starts from the currently shown value, and SetDirect jumps to the
 * number at once.
 */
using UnityEngine;

namespace ellania.Battle {
public class DelayNumberUpdater : MonoBehaviour {
  public System.Action<int> on_update;

  public float delay_time {
    set { delay_time_ = value; }
    get { return delay_time_; }
  }

  public void Set(int number) {
    last_ = delayed_;
    now_ = number;
    timer_ = 0.0f;
  }

  public void SetDirect(int number) {
    last_ = number;
    now_ = number;
    delayed_ = number;
    if (on_update != null) {
      on_update(delayed_);
    }
  }

  void Update () {
    if (last_ != now_) {
      timer_ += Time.deltaTime;
      int next;
      if (timer_ < delay_time_) {
        // Example: 100 to 200 over 1.0 s shows 125 at 0.25 s; a zero delay skips this branch and
        // jumps straight to the target.
        next = Mathf.RoundToInt(last_ + (now_ - last_) * (timer_ / delay_time_));
      } else {
        next = now_;
        last_ = now_;
      }
      if (delayed_ != next) {
        delayed_ = next;
        if (on_update != null) {
          on_update(delayed_);
        }
      }
    }
  }

  int last_;
  int now_;
  int delayed_;
  float timer_;
  [SerializeField]
  float delay_time_ = 1.0f;

}

}
// namespace ellania.Battle
