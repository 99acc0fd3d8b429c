/*
 * Draws a time limit bar whose width follows now/max and whose end pieces pulse between two
 * colors. Setting now or max clamps the value and redraws only on a real change. UpdateGauge
 * scales the bar from the width captured in Initialize and moves the end sprites to match, while
 * Update runs the pulse on its own each frame.
 */
using UnityEngine;

namespace ellania.Battle
{
public class SkillSelectionTimeLimitGauge : MonoBehaviour
{
  private float default_scale_ = 1f;
  private float now_ = 1f;
  private float max_ = 1f;
  [SerializeField] private tk2dSprite bar_sprite_;
  private float animation_timer_ = 0f;
  [SerializeField] private float animation_time_ = 1f;
  [SerializeField] private Color color0_ = Color.white;
  [SerializeField] private Color color1_ = Color.white;
  [SerializeField] private tk2dSprite left_sprite_;
  [SerializeField] private tk2dSprite right_sprite_;

  public float now { get{ return now_; } set {
    if(value != now_)
    {
      // The value is clamped to 0..max before comparing: with max 30, a value of 45 stores 30, and
      // setting 30 again causes no redraw.
      var t = Mathf.Clamp(value, 0f, max_);
      if(t != now_)
      {
        now_ = t;
        UpdateGauge();
      }
    }
  } }

  public float max { get{ return max_; } set {
    if(value != max_)
    {
      var t = Mathf.Max(value, 0f);
      if(t != max_)
      {
        max_ = t;
        if(now_ > max_)
          now_ = max_;
        UpdateGauge();
      }
    }
  } }

  public void UpdateGauge()
  {
    // A max of 0 draws an empty bar. For example, now 15, max 30 and a default scale of 2 give
    // scale.x 1, with the end sprites at x -1 and +1.
    var t = (max > 0f) ? (now / max) : 0f;
    var scale = bar_sprite_.scale;
    scale.x = default_scale_ * t;
    bar_sprite_.scale = scale;

    var lt = left_sprite_.transform;
    var ltlp = lt.localPosition;
    ltlp.x = -scale.x;
    lt.localPosition = ltlp;

    var rt = right_sprite_.transform;
    var rtlp = rt.localPosition;
    rtlp.x = +scale.x;
    rt.localPosition = rtlp;
  }

  /// <summary>
  /// Captures the bar's authored width; a redraw before this call scales from 1.
  /// </summary>
  public void Initialize()
  {
    default_scale_ = bar_sprite_.scale.x;
  }

  void Update()
  {
    animation_timer_ += Time.deltaTime;
    if(animation_timer_ >= animation_time_)
      animation_timer_ -= animation_time_;

    // Triangle wave: the timer keeps its remainder each period, and t rises from 0 to 1 over the
    // first half and falls back over the second. With a 1-second period, a timer of 0.75 gives
    // 0.5.
    var t = animation_timer_ / animation_time_;
    if(t >= 0.5f) t = 1f - t;
    t *= 2f;
    var color = Color.Lerp(color0_, color1_, t);
    left_sprite_.color = color;
    right_sprite_.color = color;
  }
}
}
