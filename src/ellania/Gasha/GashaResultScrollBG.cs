/*
 * Scrolls the background upward so it travels twice the 1136-unit screen height in the control's
 * scroll_loop_time. It shifts back by one screen height whenever y reaches that height.
 */
using UnityEngine;

namespace ellania.Gasha
{
    public class GashaResultScrollBG : MonoBehaviour {
        [SerializeField]
        private GashaResultControl      result_control_;

        private float       speed_;
        private float       screen_height_ = 1136.0f;

        private void Start() {
            if (result_control_.scroll_loop_time > 0.0f) {
                // E.g. a loop time of 4 gives 1136 * 2 / 4 = 568 units per second. With a loop
                // time of zero or less, speed_ stays 0 and the background never moves.
                speed_ = screen_height_ * 2.0f / result_control_.scroll_loop_time;
            }
        }

        private void Update() {
            // Floor keeps each step a whole number of units. At 568 units per second and 0.016
            // seconds per frame, a step is 9 units instead of 9.088.
            float move_distance = Mathf.Floor(speed_ * Time.deltaTime);
            Vector3 scroll = transform.localPosition + new Vector3(0f, move_distance, 0f);
            if (scroll.y >= screen_height_) {
                scroll += new Vector3(0f, -screen_height_, 0f);
            }
            transform.localPosition = scroll;
        }
    }
}
