/*
 * Pans and zooms a map camera inside a rectangle whose x and y are its center. Update either
 * glides toward a target set by setTargetToMove or, when manual moving is allowed, follows
 * touches: one finger drags and two fingers pinch-zoom. With no touch, any stored delta_position_
 * is halved and applied each frame. The pinch is held as pinch_length_, becomes the tk2dCamera
 * ZoomFactor, and shrinks current_area_, the tighter bounds that drags and pinches clamp to. Auto
 * movement takes priority and ignores touches until it ends.
 */
using UnityEngine;

namespace ellania.Map 
{
    public class ScrollAreaCamera : MonoBehaviour
    {
        [SerializeField]
        private Camera view_camera_;
        /// <summary>
        /// Bounds given as center x and y plus full width and height, as _clampRect reads them; the
        /// default keeps both x and y within -2048 to 0.
        /// </summary>
        [SerializeField]
        private Rect scroll_area_ = new Rect(-1024f,-1024f,2048f,2048f);
        /// <summary>
        /// Bounds after the zoom shrink computed by _calcScrollArea. Drags and pinches clamp to
        /// these, while coasting clamps to scroll_area_.
        /// </summary>
        private Rect current_area_ = new Rect(0f,0f,0f,0f);
        [SerializeField]
        private float move_speed_ = 1f;
        
        private Transform transform_;

        private Vector3 target_position_ = Vector3.zero;
        
        private Vector3 velocity_ = Vector3.zero;

        private bool is_auto_moving_;
        private bool is_allow_manual_move_;

        private Vector2 start_position_ = Vector3.zero;
        private Vector2 start_input_position_ = Vector3.zero;
        private Vector2 delta_position_ = Vector3.zero;

        private float pinch_length_;
        private tk2dCamera this_camera_;
        private float start_pinch_length_;

        private float pinch_start_timer_;
        
        public bool is_auto_moving {
            get
            {
                return is_auto_moving_;
            }
        }

        public bool is_allow_manual_move {
            get
            {
                return is_allow_manual_move_;
            }
            set
            {
                is_allow_manual_move_ = value;
            }
        }
        
        int kPrecision_ = 10000;

        /// <summary>
        /// Jumps at once, in world space, to the target clamped to scroll_area_ and forces z to 0;
        /// any auto movement in progress is left running.
        /// </summary>
        public void setTarget(Vector3 in_target)
        {
            var target = _clampRect(in_target,scroll_area_);
            transform.position = new Vector3(target.x,target.y,0f);
        }
        public void setTargetToMove(Vector3 in_target)
        {
            target_position_ = _clampRect(in_target,scroll_area_);
            is_auto_moving_ = true;
        }

        public void setRect(Rect in_rect)
        {
            scroll_area_ = in_rect;
            current_area_ = scroll_area_;
        }

        void Awake()
        {
            transform_ = transform;
            current_area_ = scroll_area_;
            is_auto_moving_ = false;
            is_allow_manual_move_ = false;

            this_camera_ = GetComponent<tk2dCamera>();
            _clampPinch(0f);
        }

        void Update()
        {
            if (is_auto_moving_)
            {
                _moveAuto();
            }
            else
            {
                if (!is_allow_manual_move_) return;
                _moveManual();
            }
        }

        /// <summary>
        /// x counts as reached when both values floor to the same integer: 10.2 and 10.9 match, but
        /// 9.99 and 10.0 do not.
        /// </summary>
        private bool isLongitudinalMoveEnd(Vector3 in_current_pos)
        {
            float current_x = in_current_pos.x;
            float goal_x = target_position_.x;
            if (Mathf.FloorToInt (current_x) == Mathf.FloorToInt (goal_x)) {
                return true;
            }
            return false;
        }

        private bool isSideMoveEnd(Vector3 in_current_pos)
        {
            float current_y = in_current_pos.y;
            float goal_y = target_position_.y;
            if (Mathf.FloorToInt (current_y) == Mathf.FloorToInt (goal_y)) {
                return true;
            }
            return false;
        }

        private void _moveAuto()
        {
            // The smoothing time is move_speed_ times the frame time, so a larger move_speed_
            // gives a slower glide. velocity_ carries SmoothDamp's state from frame to frame.
            Vector3 new_position = Vector3.SmoothDamp(transform.position, target_position_, ref velocity_, move_speed_ * Time.deltaTime);

            if (isLongitudinalMoveEnd(new_position) && isSideMoveEnd(new_position))
            {
                is_auto_moving_ = false;
            }
            
            transform.position = new_position;
        }

        private void _moveManual()
        {
            if (2 <= Input.touches.Length)
            {
                var touch_1 = Input.GetTouch(0);
                var touch_2 = Input.GetTouch(1);
                var length = Vector2.Distance(touch_1.position, touch_2.position);
                // For the first 0.1 seconds of a two-finger touch, only the finger distance is
                // recorded, giving a baseline before any zoom.
                pinch_start_timer_ += Time.deltaTime;
                
                if (pinch_start_timer_ <= 0.1f)
                {
                    start_pinch_length_ = length;
                }
                else if (touch_1.phase == TouchPhase.Moved && touch_2.phase == TouchPhase.Moved)
                {
                    // Fingers moving closer raise pinch_length_: a distance falling from 600 to
                    // 500 adds 100/5000 = 0.02 and lowers ZoomFactor by the same amount. The
                    // baseline then moves to the new distance, and the position is clamped to the
                    // newly shrunk area.
                    _clampPinch(pinch_length_ + (start_pinch_length_ - length) / 5000f);
                    start_pinch_length_ = length;
                    transform_.localPosition = _clampRect(transform_.localPosition, current_area_);
                }
            }
            else if(0 < Input.touches.Length)
            {
                pinch_start_timer_ = 0;

                // Began and Ended both re-anchor the drag and zero delta_position_; frames in the
                // Stationary phase change nothing.
                if (Input.GetTouch(0).phase == TouchPhase.Began ||
                    Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    start_position_ = transform_.localPosition;
                    start_input_position_ = _inputPosition();
                    delta_position_ = Vector3.zero;
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    Vector2 input_position = _inputPosition();
                    // The camera moves opposite to the finger's world-space travel from the
                    // anchor, so the map appears to follow the finger. delta_position_ keeps this
                    // frame's step.
                    Vector3 position = new Vector3(start_position_.x + start_input_position_.x - input_position.x,
                        start_position_.y + start_input_position_.y - input_position.y,
                        transform_.localPosition.z);

                    delta_position_ = position - transform_.localPosition;

                    transform_.localPosition = _clampRect(position, current_area_);
                }

            }
            else
            {
                pinch_start_timer_ = 0;

                // The stored step is halved before it is added: a step of 8 applies 4, then 2,
                // then 1, and so on, at most 8 in total.
                delta_position_ = delta_position_ / 2f;

                Vector3 position = new Vector3(transform_.localPosition.x + delta_position_.x,
                    transform_.localPosition.y + delta_position_.y,
                    transform_.localPosition.z);

                transform_.localPosition = _clampRect(position, scroll_area_);

            }
        }

        private Vector2 _inputPosition()
        {
            return view_camera_.ScreenToWorldPoint(Input.GetTouch(0).position);
        }

        private Vector3 _clampRect(Vector3 in_postion, Rect in_rect)
        {
            Vector3 result = in_postion;
            result.x = Mathf.Clamp(in_postion.x, in_rect.x - in_rect.width * 0.5f, in_rect.x + in_rect.width * 0.5f);
            result.y = Mathf.Clamp(in_postion.y, in_rect.y - in_rect.height * 0.5f, in_rect.y + in_rect.height * 0.5f);
            return result;
        }
        
        
        private void _clampPinch(float in_pinch_length_)
        {
            pinch_length_ = _calcScrollArea(in_pinch_length_);
            // ZoomFactor is 1 minus the clamped pinch, so a pinch of 0 gives 1 and larger pinches
            // give smaller factors.
            this_camera_.ZoomFactor = 1f - pinch_length_;
        }

        /// <summary>
        /// Works in units of 1/kPrecision_. The cap uses the shorter side of scroll_area_ and the
        /// native resolution on that axis, or height when the sides are equal: cap =
        /// (side/2)*10000/native in integer math. For a 2048-square area and a native height of
        /// 1536, 1024*10000/1536 floors to 6666, so the pinch stays within 0 to 0.6666. At half the
        /// cap, 3333/6666, width and height each shrink by floor(0.5*2048) = 1024.
        /// </summary>
        private float _calcScrollArea(float in_pinch_length)
        {
            int l_length = Mathf.FloorToInt(in_pinch_length * kPrecision_);
            int min = 0;
            int l_min = 0;

            if (scroll_area_.size.x < scroll_area_.size.y)
            {
                min = Mathf.FloorToInt(scroll_area_.size.x);
                l_min = this_camera_.nativeResolutionWidth;
            }
            else
            {
                min = Mathf.FloorToInt(scroll_area_.size.y);
                l_min = this_camera_.nativeResolutionHeight;
            }
            
            if (l_length < 0) l_length = 0;

            int size = Mathf.FloorToInt(min / 2);
            int l_size = Mathf.FloorToInt(size * kPrecision_ / l_min);

            if (l_size < l_length)
            {
                l_length = l_size;
            }

            Debug.Log("limit:" + l_size + " l_calc:" + l_length + " in_pinch_length:" + in_pinch_length);

            current_area_ = _calcRectSize(scroll_area_, (float)l_length / l_size, min);

            return (float) l_length / kPrecision_;
        }

        /// <summary>
        /// Subtracts in_scale*in_size, floored, from the width and the height, moving each toward
        /// zero whatever its sign; _getSign treats 0 as positive. x and y are kept, so the area
        /// stays on the same center.
        /// </summary>
        private Rect _calcRectSize(Rect in_base, float in_scale, int in_size)
        {
            int calc_size = Mathf.FloorToInt(in_scale * in_size);
            return new Rect(in_base.x, in_base.y, in_base.width - (_getSign(in_base.width) * calc_size),
                in_base.height - (_getSign(in_base.height) * calc_size));
        }

        private int _getSign(float in_num)
        {
            return (0f <= in_num) ? 1 : -1 ;
        }
    }
}
