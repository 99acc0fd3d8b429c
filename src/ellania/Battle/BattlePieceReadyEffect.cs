/*
 * Pulses the object's uniform scale as a sine around base_scale_ with amplitude scale_radius_, one
 * cycle every time_ seconds.
 */
using UnityEngine;

namespace ellania.Battle
{
public class BattlePieceReadyEffect : MonoBehaviour
{
  Transform this_transform_;

  float timer_ = 0.0f;
  [SerializeField] float time_ = 1.0f;
  [SerializeField] float base_scale_ = 1.0f;
  [SerializeField] float scale_radius_;

  void Start()
  {
    this_transform_ = this.transform;
  }

  void Update()
  {
    timer_ += Time.deltaTime;
    if(timer_ >= time_){
      // Subtracting keeps the overshoot, so time_ 1 and timer_ 1.2 continue at 0.2.
      timer_ -= time_;
    }

    float scale = Mathf.Sin(Mathf.PI * 2.0f * (timer_/time_));

    this_transform_.localScale = Vector3.one * (base_scale_ + (scale_radius_ * scale));
  }
}

} // ellania.Battle
