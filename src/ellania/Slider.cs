/*
 * Moves its object along one axis in steps, each step eased by an animation curve.
 * max_move_amount_ is split into amount_division_ equal steps. play advances one step, reves goes
 * back one step, and between steps the slider waits in eSlideWait. Update runs the mover for the
 * chosen axis, which first waits move_offest_time_ seconds, then moves from reference_point_ by
 * the curve-scaled step until the step is covered. Update then refreshes the camera clipper if one
 * is set. iniPos, endPos and waitState jump straight to a position and state.
 */
using UnityEngine;

namespace ellania
{
  public class Slider : MonoBehaviour
  {
    public enum SlideState
    {
      /// <summary>スライド中</summary>
      eSlideing,
      /// <summary>スライド終了</summary>
      eSlideStop,
      /// <summary>反転動作中</summary>
      eReversing,
      /// <summary>反転動作終了</summary>
      eReversStop,

      /// <summary>スライド待ち</summary>
      eSlideWait,
    }

    enum moveWay
    {
      X,
      Y,
    }

    System.Action updateSlider;

    [SerializeField]
    AnimationCurve animation_curve_ = null;
    [SerializeField]
    int max_move_amount_ = 0;
    [SerializeField]
    int amount_division_ = 1;
    [SerializeField]
    float move_offest_time_ = 0;

    [SerializeField]
    Target2DCameraClipper clipper_ = null;

    [SerializeField]
    Slider.moveWay move_way_ = Slider.moveWay.X;

    /// <summary>
    /// Time since the current step started moving; it drives the curve and resets when each step
    /// ends.
    /// </summary>
    float animation_timer_ = 0;
    /// <summary>
    /// How long the slider has already waited before the current step; it resets when each step
    /// ends.
    /// </summary>
    float move_offset_timer_ = 0;
    /// <summary>
    /// Length of one step, set in Awake by integer division.
    /// </summary>
    int move_amount_side_ = 0;

    public float move_offest_time { get { return move_offest_time_; } set { move_offest_time_ = value; } }

    SlideState slide_state_ = SlideState.eReversStop;

    Transform this_transfrom_ = null;

    /// <summary>
    /// Number of steps taken from the start position: 0 is the start and amount_division_ is the
    /// end.
    /// </summary>
    int move_counter_ = 0;

    /// <summary>
    /// Position from which the current step is measured.
    /// </summary>
    Vector3 reference_point_ = Vector3.zero;

    Vector3 initialization_point_ = Vector3.zero;   
    public Vector3 initialization_point { get { return initialization_point_; } set { initialization_point_ = value; } }

    Vector3 end_point_ = Vector3.zero;   
    
    public SlideState getState()
    {
      return slide_state_;
    }

    //--------------------------------------------------------------------------------
    // 再生
    //--------------------------------------------------------------------------------
    public void play()
    {
      // Does nothing while moving or when already at the end; each accepted call counts one more
      // step.
      if (slide_state_ == SlideState.eReversStop ||
        slide_state_ == SlideState.eSlideWait)
      {
        move_counter_++;
        slide_state_ = SlideState.eSlideing;
      }
    }

    //--------------------------------------------------------------------------------
    // リバース再生
    //--------------------------------------------------------------------------------
    public void reves()
    {
      // Does nothing while moving or when already back at the start; each accepted call counts one
      // step fewer.
      if (slide_state_ == SlideState.eSlideStop ||
        slide_state_ == SlideState.eSlideWait)
      {
        move_counter_--;
        slide_state_ = SlideState.eReversing;
      }
    }

    //--------------------------------------------------------------------------------
    // 初期位置にもどる
    //--------------------------------------------------------------------------------
    public void iniPos()
    {
      this_transfrom_.localPosition = new Vector3(
        initialization_point_.x,
        initialization_point_.y,
        initialization_point_.z);

      move_counter_ = 0;

      reference_point_ = initialization_point_;

      slide_state_ = SlideState.eReversStop;
    }

    //--------------------------------------------------------------------------------
    // 最後の位置に移動する
    //--------------------------------------------------------------------------------
    public void endPos()
    {
      // Only the moving axis is taken from the end point; the other axes stay at the start position.
      this_transfrom_.localPosition = new Vector3(
        move_way_ == Slider.moveWay.Y ? initialization_point_.x : end_point_.x,
        move_way_ == Slider.moveWay.Y ? end_point_.y : initialization_point_.y,
        initialization_point_.z);

      // Marks every step as taken, so the next reves starts from the last step.
      move_counter_ = amount_division_;

      reference_point_ = this_transfrom_.localPosition;

      slide_state_ = SlideState.eSlideStop;
    }

    /// <summary>
    /// Sets the step count directly and measures the next step from the object's current position.
    /// </summary>
    public void waitState(int count)
    {
      slide_state_ = SlideState.eSlideWait;
      reference_point_ = this_transfrom_.localPosition;
      move_counter_ = count;
    }

    //--------------------------------------------------------------------------------
    void Update()
    {
      // Holds _moveWayX or _moveWayY, which Awake assigns, so Awake must run first.
      updateSlider();

      if (clipper_ != null)
      {
        clipper_.UpdateCameraSetting();
      }
    }

    //--------------------------------------------------------------------------------
    // X方向移動
    //--------------------------------------------------------------------------------
    void _moveWayX()
    {
      switch (slide_state_)
      {
      case SlideState.eSlideing:
        if(!_checkOffestTimer())
        {
          return;
        }

        float slide_amount_ = _getSlideAmount();
        // Only x changes; y and z keep their current values.
        this_transfrom_.localPosition = new Vector3(
          reference_point_.x + slide_amount_,
          this_transfrom_.localPosition.y,
          this_transfrom_.localPosition.z);

        _moveAmountCheck(slide_amount_, SlideState.eSlideStop);

        break;

      case SlideState.eReversing:
        if (!_checkOffestTimer())
        {
          return;
        }

        slide_amount_ = _getSlideAmount();
        // Reversing subtracts the same eased amount, so the step runs back along the axis.
        this_transfrom_.localPosition = new Vector3(
          reference_point_.x - slide_amount_,
          this_transfrom_.localPosition.y,
          this_transfrom_.localPosition.z);

        _moveAmountCheck(slide_amount_, SlideState.eReversStop);

        break;

      default:
        break;
      }
    }

    //--------------------------------------------------------------------------------
    // Y方向移動
    //--------------------------------------------------------------------------------
    void _moveWayY()
    {
      switch (slide_state_)
      {
      case SlideState.eSlideing:
        if (!_checkOffestTimer())
        {
          return;
        }

        float slide_amount_ = _getSlideAmount();
        this_transfrom_.localPosition = new Vector3(
          this_transfrom_.localPosition.x,
          reference_point_.y + slide_amount_,
          this_transfrom_.localPosition.z);

        _moveAmountCheck(slide_amount_, SlideState.eSlideStop);

        break;

      case SlideState.eReversing:
        if (!_checkOffestTimer())
        {
          return;
        }

        slide_amount_ = _getSlideAmount();
        this_transfrom_.localPosition = new Vector3(
          this_transfrom_.localPosition.x,
          reference_point_.y - slide_amount_,
          this_transfrom_.localPosition.z);

        _moveAmountCheck(slide_amount_, SlideState.eReversStop);

        break;

      default:
        break;
      }
    }

    //--------------------------------------------------------------------------------
    // 移動量チェック
    //--------------------------------------------------------------------------------
    void _moveAmountCheck(float slide_amount, SlideState slide_state)
    {
      float abs_slide_amount = Mathf.Abs(slide_amount);
      // A step is complete once the eased amount reaches the step length, that is, once the curve
      // reaches 1 or more. The object then stays where it is, and that position becomes the next
      // reference point.
      if (Mathf.Abs(move_amount_side_) <= abs_slide_amount)
      {
        animation_timer_ = 0;
        reference_point_ = this_transfrom_.localPosition;
        move_offset_timer_ = 0;

        // Example with 3 divisions: a play from 0 makes the count 1, which is below 3, so the
        // slider waits. The third play reaches 3 and stops in eSlideStop, and reversing back down
        // to 0 ends in eReversStop.
        if (move_counter_ >= amount_division_ ||
          move_counter_ == 0)
        {
          slide_state_ = slide_state;
        }
        else
        {
          slide_state_ = SlideState.eSlideWait;
        }
      }
    }

    //--------------------------------------------------------------------------------
    // スライド移動量取得
    //--------------------------------------------------------------------------------
    float _getSlideAmount()
    {
      animation_timer_ += Time.deltaTime;
      // For example, a step of 100 with the curve at 0.5 places the object 50 units from the
      // reference point.
      return move_amount_side_ * animation_curve_.Evaluate(animation_timer_);
    }

    //--------------------------------------------------------------------------------
    // オフセットタイマーチェック
    //--------------------------------------------------------------------------------
    bool _checkOffestTimer()
    {
      // Returns false while the delay is still building up and true once it is reached, so a zero
      // delay lets the object move on the first frame.
      if (move_offset_timer_ < move_offest_time_)
      {
        move_offset_timer_ += Time.deltaTime;
      }
      else
      {
        return true;
      }
      return false;
    }

    void Awake()
    {
      // A step count of 0 or less is logged as an error.
      if (amount_division_ <= 0)
      {
        Debug.LogError("Error is amount_division Less than or equal to 0");
      }

      this_transfrom_ = transform;

      // For example, 300 over 3 divisions gives 100 per step; integer division drops remainders,
      // so 100 over 3 gives 33.
      move_amount_side_ = max_move_amount_ / amount_division_;

      // Both the first reference point and initialization_point_ come from the position at Awake,
      // so iniPos returns the object there.
      reference_point_ = this_transfrom_.localPosition;

      //--------------------------------------------------------------------------------
      initialization_point_ = this_transfrom_.localPosition;
      // Both x and y are offset by max_move_amount_ and z is 0; endPos takes only the moving axis
      // from this point.
      end_point_ = new Vector3(
        max_move_amount_ + initialization_point_.x, max_move_amount_ + initialization_point_.y, 0);

      switch (move_way_)
      {
      case Slider.moveWay.X:
        updateSlider = _moveWayX;
        break;
      case Slider.moveWay.Y:
        updateSlider = _moveWayY;
        break;
      default:
        break;
      }
    }
  }
}
