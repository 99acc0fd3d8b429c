/*
 * Horizontal banner carousel driven by swipes. rool_ holds the position in banner units from 0 to
 * roll_max_; each frame Update applies the latest swipe or eases rool_ toward the nearest whole
 * number, then slides this transform so that banner sits at the origin. Only when rool_ is exactly
 * whole does that banner's button turn on and move forward in z, and every change first turns all
 * buttons off.
 */
using System.Collections.Generic;

using UnityEngine;



namespace ellania.Portal {
    public class BannerController : MonoBehaviour {
        /// <summary>
        /// Swipe distance per banner: a swipe of 100 with the default 200 moves half a banner.
        /// </summary>
        [SerializeField] float scroll_speed_ = 200f;
        /// <summary>
        /// Spacing between banners along x, used both for the layout and for the container offset.
        /// </summary>
        [SerializeField] float banner_space_ = 200f;

        [SerializeField] List< Banner>      banner_list_;
                         UISwipe            swipe_ = null;
                         int                roll_max_;
                         float              rool_;
                         float              old_;
                         Transform          this_transform_;
                         bool               is_touch_;
                         Vector3            move_ = Vector3.zero;

        public void setting()
        {
            // With one banner roll_max_ is 0 and the position cannot move.
            roll_max_ = banner_list_.Count - 1;

            float total = 0;
            
            foreach (Banner banner in banner_list_)
            {
                // Banners run leftward from the origin: spacing 200 and three banners give x 0,
                // -200, -400.
                banner.transform.localPosition = new Vector3( total, 0, 0);

                total -= banner_space_;
            }
        }

        void Awake() {
            // Fetched here because OnEnable, which Unity runs after Awake, subscribes to it.
            swipe_          = GetComponent< UISwipe>();
            this_transform_ = transform;
            
            setting();
        }

        void OnEnable() {
            swipe_.on_swipe += _on_swipe;
        }

        void OnDisable() {
            swipe_.on_swipe -= _on_swipe;
        }
        void _on_swipe( Vector3 in_move) {
            // Only the latest swipe before the next Update is kept; earlier ones in the same frame
            // are overwritten.
            is_touch_   = true;
            move_       = in_move;
        }

        void Update() {
            if (is_touch_) {
                _scroll( move_.x / scroll_speed_);

                move_     = Vector3.zero;
                is_touch_ = false;
            }
            else {
                // With no swipe, rool_ moves toward a whole banner by at most 0.05 per frame.
                _scroll( _restoration( 0.05f));
            }

            // Nothing is refreshed while rool_ is unchanged; since both start at 0, buttons keep
            // their initial state until the first move.
            if (old_ != rool_) {
                _setBannerEnables( false);

                // バナー番号が存在したらボタンを有効にする
                if (rool_ % 1 == 0) {
                    // (int)rool_ is a valid index because _scroll clamps rool_ to 0..roll_max_.
                    banner_list_[ (int)rool_].button.setButtonEnable( true);

                    Transform banner_transform      = banner_list_[ (int)rool_].transform;
                    banner_transform.localPosition  = new Vector3( banner_transform.localPosition.x, banner_transform.localPosition.y, -1.0f);
                }

                // Offsetting by rool_ * banner_space_ cancels that banner's local x: at rool_ 1
                // the container sits at 200 and banner 1 at -200, so it shows at 0.
                this_transform_.localPosition = new Vector3( rool_ * banner_space_, this_transform_.localPosition.y, this_transform_.localPosition.z);

                old_ = rool_;
            }
        }

        void _setBannerEnables( bool in_enables) {
            foreach (Banner banner in banner_list_)
            {
                banner.button.setButtonEnable( in_enables);

                Transform banner_transform      = banner.transform;
                banner_transform.localPosition  = new Vector3( banner_transform.localPosition.x, banner_transform.localPosition.y, 0.0f);
            }
        }

        float _autoRestoration( int in_target, float in_speed) {
            float move = ( ( Mathf.Abs( rool_ -  in_target)) < in_speed) ? ( Mathf.Abs( rool_ - in_target)) : in_speed;

            if ( in_target < rool_) {
                move *= -1;
            }

            return move;
        }


        void _scroll( float in_move) {
            rool_ += in_move;

            rool_ = Mathf.Clamp( rool_, 0.0f, roll_max_);
        }

        float _restoration( float in_speed) {
            // The fractional part picks the direction, 0.5 or more moving up and less moving down:
            // rool_ 1.7 gains 0.05, 1.03 moves by -0.03 and lands on 1, and a whole value moves by
            // 0.
            float rest      = rool_ % 1;
            float rest_dir  = ( 0.5f <= rest) ? 1 : -1;
            float move      = ( Mathf.Abs( rest) < in_speed) ? ( rest * rest_dir) : ( in_speed * rest_dir);

            return move;
        }
    }
}
