/*
 * Animates a dropped item: Drop parents it under the battle scene's characters root and bounces it
 * over drop_time_ by drop_pop_curve_ scaled by drop_pop_height_. Get detaches it and flies it to a
 * world position while it shrinks to nothing, then calls on_finish. Both coroutines run on
 * BattleScene.instance and keep coroutine_running set while active, so callers can poll it before
 * starting the next step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Battle {

public class DropItemObject : MonoBehaviour {
  public LinkedListNode<DropItemObject> node {
    get { return node_; }
  }
  public bool coroutine_running {
    get { return coroutine_running_; }
  }

  public System.Action on_finish;

  public void Drop(Vector3 position) {
    BattleScene.instance.StartCoroutine(DropCoroutine(position));
  }

  public void Get(Vector3 to_position) {
    BattleScene.instance.StartCoroutine(GetCoroutine(to_position));
  }

  void Awake() {
    // The node is made in Awake so the object can be linked into a list as soon as it exists.
    node_ = new LinkedListNode<DropItemObject>(this);
  }

  IEnumerator DropCoroutine(Vector3 position) {
    coroutine_running_ = true;
    Transform this_transform = transform;
    this_transform.parent = BattleScene.instance.characters_root;
    this_transform.position = position;
    this_transform.localScale = Vector3.one;
    // The bounce is an offset from this saved local position, so a curve ending at 0 leaves the
    // item where it landed.
    Vector3 local_position = this_transform.localPosition;
    var time_updater = TimeUpdater.AddComponent(gameObject, drop_time_)
      .OnUpdate((float time) => {
        this_transform.localPosition
          = local_position + new Vector3(0.0f, drop_pop_curve_.Evaluate(time) * drop_pop_height_, 0.0f);
      });
    yield return time_updater.Wait();
    coroutine_running_ = false;
  }

  IEnumerator GetCoroutine(Vector3 to_position) {
    coroutine_running_ = true;
    Transform this_transform = transform;
    this_transform.parent = null;
    Vector3 from_position = this_transform.position;
    var time_updater = TimeUpdater.AddComponent(gameObject, get_time_)
      .OnUpdate((float time) => {
        this_transform.position = Vector3.Lerp(from_position, to_position, time);
        this_transform.localScale = Vector3.one * Mathf.Lerp(1.0f, 0.0f, time);
      })
      .TimeFunc(TimeFunc.OutQuad);
    yield return time_updater.Wait();
    // on_finish runs before coroutine_running clears, so a caller polling the flag still sees it
    // set during the callback.
    if (on_finish != null) {
      on_finish();
    }
    coroutine_running_ = false;
  }

  [SerializeField]
  AnimationCurve drop_pop_curve_;
  [SerializeField]
  float drop_time_ = 1.0f;
  [SerializeField]
  float drop_pop_height_ = 20.0f;
  [SerializeField]
  float get_time_ = 1.0f;

  LinkedListNode<DropItemObject> node_;
  bool coroutine_running_ = false;
}

}
// namespace ellania.Battle
