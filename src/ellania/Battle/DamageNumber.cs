/*
 * Shows a floating damage number: Set fills in the number, the color and the optional critical and
 * grappler marks and starts the timer. Update then moves the number at move_ per second from its
 * start position and fades it out during the last fade_time_ seconds of move_time_. on_end is
 * raised every frame once move_time_ has passed, until the listener disables or removes the
 * object.
 */
using UnityEngine;

namespace ellania.Battle {
public class DamageNumber : MonoBehaviour {
  public enum Style {
    kDamage,
    kWeakDamage,
    kResistDamage,
    kRecover,
  }
  
  public event System.Action<DamageNumber> on_end;

  public void Set(int number, Color color, bool critical, bool grappler) {
    sprite_number_.number = number;
    start_position_ = transform.position;
    color_ = color;
    sprite_number_.color = color_;
    alpha_ = 1.0f;
    critical_sprite_.color = Color.white;
    critical_sprite_.gameObject.SetActive(critical);
    grappler_sprite_.color = Color.white;
    grappler_sprite_.gameObject.SetActive(grappler);
    if (grappler) {
      var b = grappler_sprite_.GetBounds();
      var pos = grappler_sprite_.transform.localPosition;
      // Places the grappler mark left of the number, so that its right edge ends half the number's
      // draw width left of the local origin.
      pos.x = -(b.max.x + sprite_number_.GetDrawWidth() * 0.5f);
      grappler_sprite_.transform.localPosition = pos;
    }
    timer_ = 0.0f;
  }

  void Update () {
    timer_ += Time.deltaTime;
    // Fading starts fade_time_ before move_time_; with 1.0 and 0.3 it begins at 0.7 s, and at 0.85
    // s alpha is 0.5.
    var fade_timer = timer_ - move_time_ + fade_time_;
    if (fade_timer >= 0.0f) {
      if (fade_timer > fade_time_) {
        fade_timer = fade_time_;
      }
      float alpha = 1.0f - fade_timer / fade_time_;
      // The marks are recolored only when alpha changes, and only while they are active.
      if (alpha_ != alpha) {
        alpha_ = alpha;
        var color = color_;
        color.a = alpha_;
        sprite_number_.color = color;
        if (critical_sprite_.gameObject.activeSelf) {
          critical_sprite_.color = new Color(1.0f, 1.0f, 1.0f, alpha_);
        }
        if (grappler_sprite_.gameObject.activeSelf) {
          grappler_sprite_.color = new Color(1.0f, 1.0f, 1.0f, alpha_);
        }
      }
      if (sprite_number_.color.a != alpha) {
        var color = color_;
        color.a = alpha;
        sprite_number_.color = color;
      }
      if (sprite_number_.color.a != alpha) {
        var color = color_;
        color.a = alpha;
        sprite_number_.color = color;
      }
    }
    transform.position = start_position_ + move_ * timer_;
    if (timer_ >= move_time_) {
      if (on_end != null) {
        on_end(this);
      }
    }
  }

  [SerializeField]
  SpriteNumberLite sprite_number_;
  [SerializeField]
  private tk2dSprite critical_sprite_;
  [SerializeField]
  private tk2dSprite grappler_sprite_;

  Vector3 start_position_ = Vector3.zero;
  Color color_ = Color.white;
  float alpha_ = 1.0f;
  [SerializeField]
  Vector3 move_ = Vector3.zero;
  [SerializeField]
  float move_time_ = 1.0f;
  [SerializeField]
  float fade_time_ = 0.3f;

  float timer_;

}

}
// namespace ellania.Battle
