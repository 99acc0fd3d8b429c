using UnityEngine;

namespace ellania.Gasha
{
    public class NewComerControl : MonoBehaviour {
        [SerializeField]
        private Transform[] new_comer_;
        [SerializeField]
        private float   speed_;
        [SerializeField]
        private float   angle_;
        [SerializeField]
        private float   screen_left_;

        private Vector3 vel_;
        private Vector3 distance_;
        
        private void Start() {
            // Only the x and y of the spacing between the first two elements are kept, so depth
            // never changes. The velocity points from element 1 toward element 0, e.g. element 0
            // at x 0 and element 1 at x 200 move left at speed_.
            distance_ = new_comer_[1].localPosition - new_comer_[0].localPosition;
            distance_ = new Vector3(distance_.x, distance_.y, 0f);
            vel_ = -distance_.normalized * speed_;
            // The wrap jump is three times that spacing.
            distance_ = distance_ * 3f;
        }

        private void Update() {
            foreach (Transform trans in new_comer_) {
                moveObject(trans);
            }
        }

        private void moveObject(Transform in_trans) {
            Vector3 pos = in_trans.localPosition;
            pos = pos + vel_ * Time.deltaTime;
            // An object that passes screen_left_ is moved forward by that jump on the same frame.
            if (pos.x <= screen_left_) {
                pos = pos + distance_;
            }
            in_trans.localPosition = pos;
        }
    }
}
