/*
 * Raises on_end once time_ seconds have passed since the object was enabled, and again every frame
 * after that until it is disabled.
 */
using UnityEngine;

namespace ellania.Battle {
public class CriticalObject : MonoBehaviour {
  public event System.Action<CriticalObject> on_end;

  void Update () {
    timer_ += Time.deltaTime;
    if (timer_ >= time_) {
      if (on_end != null) {
        on_end(this);
      }
    }
  }

  void OnEnable() {
    timer_ = 0.0f;
  }

  [SerializeField]
  float time_ = 1.0f;

  float timer_;

}

}
// namespace ellania.Battle
