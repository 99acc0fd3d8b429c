/*
 * Plays a three-phase recovery effect, stepping the current phase in action_ from Update.
 * Collection pulls every non-heal JyaraJyaraObject toward move_from_ and force-ends them. Move
 * carries this object along a quadratic Bézier to move_to_ and calls on_move_end_. Wait holds for
 * wait_time_, then deactivates and calls on_end_. Set must start it, since it sets action_ and
 * activates the object.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Battle {
    public class GutsRecoverObject : MonoBehaviour {
        Vector3 move_from_ = Vector3.zero;
        Vector3 move_to_ = Vector3.zero;
        Vector3 move_control_point_ = Vector3.zero;
        [SerializeField] float collection_time_ = 0.2f;
        [SerializeField] float move_time_ = 0.3f;
        [SerializeField] float wait_time_ = 1.0f;

        LinkedList<JyaraJyaraObject> jyara_list_;

        System.Action on_move_end_;
        System.Action on_end_;

        Transform this_transform_;
        float timer_;

        System.Action action_;
        float last_collection_t_;

        public void Set(LinkedList<JyaraJyaraObject> jyara_list,
                Vector3 move_from, Vector3 move_to, System.Action on_move_end, System.Action on_end) {
            jyara_list_ = jyara_list;
            move_from_ = move_from;
            move_to_ = move_to;
            // The midpoint is mirrored across move_from_ in x: from (0,0,0) to (4,2,0) gives
            // (-2,1,0), so the path first swings away from the target.
            move_control_point_ = (move_from_ + move_to_) * 0.5f;
            move_control_point_.x += (move_from_.x - move_control_point_.x) * 2;
            on_move_end_ = on_move_end;
            on_end_ = on_end;
            this_transform_ = transform;
            this_transform_.position = move_from_;
            timer_ = 0;
            action_ = UpdateCollection;
            last_collection_t_ = 0;

            gameObject.SetActive(true);
        }

        void Update() {
            timer_ += Time.deltaTime;
            action_();
        }

        void UpdateCollection() {
            if (timer_ >= collection_time_) {
                timer_ -= collection_time_;
                var node = jyara_list_.First;
                while (node != null) {
                    var current = node;
                    // Next is read before forceEnd so the walk doesn't rely on the node staying
                    // linked.
                    node = node.Next;
                    if (current.Value.kind != JyaraJyaraObject.Kind.kHeal) {
                        current.Value.forceEnd();
                    }
                }
                action_ = UpdateMove;
                // The next phase runs at once with the leftover timer_, so no frame is lost
                // between phases.
                action_();
            } else {
                float collection_t = timer_ / collection_time_;
                collection_t *= collection_t;
                // collection_t is eased progress; t turns it into the share of the remaining gap
                // to cover now, since each Lerp starts from the current position. Going from 0.25
                // to 0.64 gives t = 0.39 / 0.75 = 0.52.
                float t = (collection_t - last_collection_t_) / (1 - last_collection_t_);
                last_collection_t_ = collection_t;
                foreach (var jyara_jyara in jyara_list_) {
                    if (jyara_jyara.kind != JyaraJyaraObject.Kind.kHeal) {
                        Transform trans = jyara_jyara.transform;
                        trans.position = Vector3.Lerp(trans.position, move_from_, t);
                    }
                }
            }
        }

        void UpdateMove() {
            if (timer_ >= move_time_) {
                timer_ -= move_time_;
                this_transform_.position = move_to_;
                if (on_move_end_ != null) {
                    on_move_end_();
                }
                action_ = UpdateWait;
                action_();
            } else {
                this_transform_.position = Vector3Utility.QuadraticBezier(move_from_, move_control_point_, move_to_, timer_ / move_time_);
            }
        }

        void UpdateWait() {
            if (timer_ >= wait_time_) {
                gameObject.SetActive(false);
                if (on_end_ != null) {
                    on_end_();
                }
            }
        }
    }
}
