/*
 * Moves its object in a straight line in local space, from where it sits toward end_position_, one
 * step per Update. start() begins the move. The parameters come from Start when
 * is_auto_parameter_set_ is true; otherwise setParameter must run before start(). _checkReset
 * tests each step, and when a step would carry the object past the end, the object either jumps
 * back to the start (loop) or snaps to the end and stops.
 */
using UnityEngine;

namespace ellania.Portal
{
    public class PointMove : MonoBehaviour
    {
        private enum MoveType {
            Speed,
            Time
        }
        /// <summary>
        /// Steps happen once per Update call and are not scaled by Time.deltaTime; Time mode
        /// assumes 30 calls per second to finish in move_time_ seconds.
        /// </summary>
        private const int target_frame_rate_ = 30;

        [SerializeField]
        private MoveType move_type_;
        [SerializeField]
        private Vector3 end_position_ = Vector3.zero;
        [SerializeField]
        private float move_time_;
        [SerializeField]
        private float move_speed_;
        [SerializeField]
        private bool is_loop_;
        [SerializeField]
        private bool is_auto_parameter_set_ = true;

        
        private Transform transform_;
        private Vector3 start_position_ = Vector3.zero;
        private Vector3 move_direction_ = Vector3.zero;
        private Vector3 move_value_ = Vector3.zero;
        private float length_;
        private float x_rate_;
        private float y_rate_;
        private bool is_start_;

        public void start() { is_start_ = true; }
        public bool is_play() { return is_start_; }
        
        /// <summary>
        /// Same setup as Start, but it leaves is_start_ unchanged, so it can be used for objects
        /// that have auto setup turned off.
        /// </summary>
        public void setParameter() {
            transform_ = transform;
            start_position_ = transform_.localPosition;
            move_direction_ = (start_position_ - end_position_).normalized;
            
            length_ = Mathf.Abs((end_position_ - start_position_).magnitude);

            if (move_type_ == MoveType.Time) {
                float x = start_position_.x - end_position_.x;
                float y = start_position_.y - end_position_.y;
                // Per-frame step on x and y. With start 10, end 0 and move_time_ 2, the step is 10
                // / 2 / 30 ≈ 0.167 per frame, so the end is reached in 60 frames. z is not moved.
                x_rate_ = x / move_time_ / (float)target_frame_rate_;
                y_rate_ = y / move_time_ / (float)target_frame_rate_;

                move_speed_ = length_ / 10f / (float)target_frame_rate_;
            }
        }

        /// <summary>
        /// Start this instance.
        /// </summary>
        private void Start() {
            if (is_auto_parameter_set_ == false) return;

            transform_ = transform;
            start_position_ = transform_.localPosition;
            move_direction_ = (start_position_ - end_position_).normalized;

            length_ = Mathf.Abs((end_position_ - start_position_).magnitude);
            
            if (move_type_ == MoveType.Time) {
                float x = start_position_.x - end_position_.x;
                float y = start_position_.y - end_position_.y;
                x_rate_ = x / move_time_ / (float)target_frame_rate_;
                y_rate_ = y / move_time_ / (float)target_frame_rate_;

                move_speed_ = length_ / 10f / (float)target_frame_rate_;
            }
            // Start resets is_start_, so a start() call made before Unity runs Start is lost.
            is_start_ = false;
        }
        
        /// <summary>
        /// Update this instance.
        /// </summary>
        private void Update() {
            if (is_start_ == false) return;

            if (move_type_ == MoveType.Time) {
                // Subtracting the rates, or the speed times a direction that points from end to
                // start, moves the object toward end_position_.
                move_value_ = new Vector3(transform_.localPosition.x - x_rate_, transform_.localPosition.y - y_rate_, transform_.localPosition.z);
            } else {
                move_value_ = new Vector3(
                    transform_.localPosition.x - move_speed_ * move_direction_.x,
                    transform_.localPosition.y - move_speed_ * move_direction_.y,
                    transform_.localPosition.z);
            }
            
            if (_checkReset(move_value_) == true) {
                if (is_loop_ == true) {
                    transform_.localPosition = start_position_;
                } else {
                    transform_.localPosition = end_position_;
                    is_start_ = false;
                }
            } else {
                transform_.localPosition = move_value_;
            }
        }

        /// <summary>
        /// _checks the reset.
        /// </summary>
        /// <returns><c>true</c>, if reset was checked, <c>false</c> otherwise.</returns>
        /// <param name="in_position">In position.</param>
        private bool _checkReset(Vector3 in_position) {
            // Overshoot test: a step has passed the end once its distance from the start is
            // greater than the full path length. When start equals end, the length is 0 and the
            // object never moves, so this never fires.
            if (length_ < Mathf.Abs((in_position - start_position_).magnitude)) {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Editor only: draws a blue line from the current position to end_position_.
        /// </summary>
        private void OnDrawGizmos() {
            Gizmos.color = Color.blue;
            Gizmos.DrawLine(transform.localPosition, end_position_);
        }
    }
}
