/*
 * Launches the object from its current position with init_vel_ and adds acc_ to its velocity each
 * frame. When it falls back to the starting height, it is snapped to that height and the component
 * disables itself.
 */
using UnityEngine;

namespace ellania.Gasha
{
    public class TreasureMove : MonoBehaviour {
        [SerializeField]
        private Vector3     init_vel_   = Vector3.zero;
        [SerializeField]
        private Vector3     acc_        = Vector3.zero;
        
        private Vector3     vel_        = Vector3.zero;
        private Vector3     base_pos_;

        private void _start_appear() {
            enabled = true;
            base_pos_ = transform.localPosition;
            vel_    = init_vel_;
        }

        private void Update() {
            Vector3 pos = transform.localPosition;
            pos += vel_ * Time.deltaTime;
            // Each frame's move uses the velocity from before that frame's acceleration.
            vel_ = vel_ + acc_ * Time.deltaTime;
            transform.localPosition = pos;
            // The check runs after moving. With a zero or downward vertical start velocity, the
            // object stops on the first frame.
            if (pos.y <= base_pos_.y) {
                transform.localPosition = new Vector3(pos.x, base_pos_.y, pos.z);
                enabled = false;
            }
        }
    }
}
