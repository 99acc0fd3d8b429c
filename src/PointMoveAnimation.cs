/*
 * Moves one local-position axis between the whole-number positions in point_position_. setPoint
 * records the old index and restarts the timer at 0, so Update slides from the old position to the
 * new one through the delegate that Start picked for axis_. resetPoint places the object at a
 * point at once and disables the component. play and reverse are replaced by error logs, so
 * setPoint and resetPoint are the only ways to drive this animation. The other two coordinates are
 * preserved each frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class PointMoveAnimation : BaseAnimation
{
    private enum Axis
    {
        X,
        Y,
        Z,
    }

    /// <summary>
    /// The Update delegate is chosen from this once, in Start. resetPoint reads it on every call.
    /// </summary>
    [SerializeField] private Axis axis_;
    
    private int current_idx_;
    public int current_idx
    {
        get { return current_idx_; }
        set { current_idx_ = value; }
    }

    private int old_idx_;
    public int old_idx
    {
        get { return old_idx_; }
        set { old_idx_ = value; }
    }

    public int point_num
    {
        get { return point_position_.Count; }
    }

    /// <summary>
    /// Integer values, so every point is a whole unit on the chosen axis.
    /// </summary>
    [SerializeField] private List<int> point_position_ = new List<int>();


    private UpdateDelegate update_delegate_;


    public void resetCurrentdPoint()
    {
        resetPoint(current_idx_);
    }

    public void resetOldPoint()
    {
        resetPoint(old_idx_);
    }

    public void resetPoint( int in_current_idx )
    {
        enabled = true;
        // resetPoint may run before Start has cached transform_, so the cache is filled here.
        if (transform_ == null)
        {
            transform_ = transform;
        }

        switch (axis_)
        {
            case Axis.X: transform_.localPosition = new Vector3(point_position_[in_current_idx], transform_.localPosition.y, transform_.localPosition.z); break;
            case Axis.Y: transform_.localPosition = new Vector3(transform_.localPosition.x, point_position_[in_current_idx], transform_.localPosition.z); break;
            case Axis.Z: transform_.localPosition = new Vector3(transform_.localPosition.x, transform_.localPosition.y, point_position_[in_current_idx]); break;
        }

        old_idx_ = current_idx_;
        current_idx_ = in_current_idx;
        // The timer is left at the end of a transition and Update is stopped so the placement
        // above is not overwritten.
        timer_ = 1.0f;
        enabled = false;
    }

    public override void play()
    {
        Debug.LogError("It was sealed > PointMoveAnimation.play().");
    }

    public override void reverse()
    {
        Debug.LogError("It was sealed > PointMoveAnimation.reverse().");
    }

    public void setPoint(int in_point_idx)
    {
        // Out-of-range indices are logged and ignored.
        if (in_point_idx < 0 || point_position_.Count <= in_point_idx)
        {
            Debug.LogError("in_point_idx:" + in_point_idx);
            return;
        }

        old_idx_ = current_idx_;
        current_idx_ = in_point_idx;
        reverse_ = false;
        enabled = true;
        timer_ = 0.0f;
    }



    protected override void Start()
    {
        // Only transform_ and the axis delegate are set up here.
        transform_ = transform;
        switch (axis_)
        {
            case Axis.X: update_delegate_ = new UpdateDelegate(_AxisX); break;
            case Axis.Y: update_delegate_ = new UpdateDelegate(_AxisY); break;
            case Axis.Z: update_delegate_ = new UpdateDelegate(_AxisZ); break;
        }
    }
    
    override protected void Update()
    {
        base.Update();

        float val = animation_.Evaluate(timer_);
        update_delegate_.Invoke(val);
    }

    void _AxisX(float in_param)
    {
        transform_.localPosition = new Vector3(_calcPoint(in_param), transform_.localPosition.y, transform_.localPosition.z);
    }

    void _AxisY(float in_param)
    {
        transform_.localPosition = new Vector3(transform_.localPosition.x, _calcPoint(in_param), transform_.localPosition.z);
    }

    void _AxisZ(float in_param)
    {
        transform_.localPosition = new Vector3(transform_.localPosition.x, transform_.localPosition.y, _calcPoint(in_param));
    }

    float _calcPoint(float in_param)
    {
        // The blend runs from old_idx_ at value 0 to current_idx_ at value 1, computed in float.
        // For example, old 0, current 100 and value 0.3 give 100 - 100 * 0.7 = 30.
        float result = point_position_[current_idx_];
        result += (point_position_[old_idx_] - point_position_[current_idx_]) * (1.0f - in_param);
        return result;
    }
}
