/*
 * Starts a GoalMoveAnimation from the current local position. _move_pos goes to an absolute goal,
 * and _move_add to an offset from here, e.g. position (0,10,0) plus (5,0,0) targets (5,10,0).
 */
using UnityEngine;

namespace ellania.Gasha
{
    public class GoalMoveObject : MonoBehaviour {
        GoalMoveAnimation    anim_;

        private void _move_pos(Vector3 goal) {
            Vector3 pos = transform.localPosition;
            anim_.base_position = pos;
            anim_.goal_position = goal;
            anim_.play();
        }

        private void _move_add(Vector3 value) {
            Vector3 pos = transform.localPosition;
            anim_.base_position = pos;
            anim_.goal_position = pos + value;
            anim_.play();
        }

        private void Awake() {
            anim_ = gameObject.GetComponent<GoalMoveAnimation>();
        }
    }
}
