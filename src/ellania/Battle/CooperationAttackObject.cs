/*
 * Plays a short popup each time the object is enabled: it grows from zero scale while fading in,
 * holds, fades out, then raises on_end. action_ holds the current phase (Fadein, Wait, Fadeout),
 * and Update calls it once per frame until it is set to null.
 */
using UnityEngine;

namespace ellania.Battle {
public class CooperationAttackObject : MonoBehaviour {
  public event System.Action<CooperationAttackObject> on_end;

  public void SetLevelUpActive(bool active) {
    level_up_sprite_.gameObject.SetActive(active);
  }

  void Update () {
    if (action_ != null) {
      action_();
    }
  }

  void OnEnable() {
    transform.localScale = Vector3.zero;
    sprite_.color = new Color(1.0f ,1.0f ,1.0f ,0.0f);
    level_up_sprite_.color = sprite_.color;
    // Resetting here restarts the sequence on every enable, even if the previous run was
    // interrupted.
    action_ = Fadein;
    timer_ = 0.0f;
  }

  void Fadein() {
    timer_ += Time.deltaTime;
    if (timer_ < fadein_time_) {
      // Example: with fadein_time_ 0.1, at timer_ 0.05 both scale and alpha are 0.5.
      float rate = timer_ / fadein_time_;
      transform.localScale = Vector3.one * Mathf.Lerp(0.0f, 1.0f, rate);
      sprite_.color = Color.Lerp(new Color(1.0f ,1.0f ,1.0f ,0.0f)
                                 ,new Color(1.0f ,1.0f ,1.0f ,1.0f)
                                 ,rate);
      level_up_sprite_.color = sprite_.color;
    } else {
      transform.localScale = Vector3.one;
      sprite_.color = new Color(1.0f ,1.0f ,1.0f ,1.0f);
      action_ = Wait;
      timer_ = 0.0f;
    }
  }

  void Wait() {
    timer_ += Time.deltaTime;
    if (timer_ >= wait_time_) {
      action_ = Fadeout;
      timer_ = 0.0f;
    }
  }

  void Fadeout() {
    timer_ += Time.deltaTime;
    if (timer_ < fadeout_time_) {
      float rate = timer_ / fadeout_time_;
      sprite_.color = Color.Lerp(new Color(1.0f ,1.0f ,1.0f ,1.0f)
                                 ,new Color(1.0f ,1.0f ,1.0f ,0.0f)
                                 ,rate);
      level_up_sprite_.color = sprite_.color;
    } else {
      // Scale and colors are restored to full before on_end, and clearing action_ makes on_end
      // fire only once per enable.
      transform.localScale = Vector3.one;
      sprite_.color = new Color(1.0f ,1.0f ,1.0f ,1.0f);
      level_up_sprite_.color = sprite_.color;
      action_ = null;
      if (on_end != null) {
        on_end(this);
      }
    }
  }

  [SerializeField]
  tk2dSprite sprite_;
  [SerializeField]
  private tk2dSprite level_up_sprite_;
  [SerializeField]
  float fadein_time_ = 0.1f;
  [SerializeField]
  float wait_time_ = 0.2f;
  [SerializeField]
  float fadeout_time_ = 0.2f;

  System.Action action_;
  float timer_;

}

}
// namespace ellania.Battle
