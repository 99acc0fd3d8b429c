/*
 * Fades a tk2d sprite's alpha between entries of point_alpha_. setPoint remembers the previous
 * index and restarts the timer at 0, so Update blends from the old point's alpha to the new one.
 * resetPoint applies a point at once, leaves the timer at 1 and disables the component.
 */
using UnityEngine;
using System.Collections.Generic;

public class PointAlphaAnimation : BaseAnimation
{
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

    [SerializeField] private tk2dBaseSprite sprite_ = null;

    public int point_num
    {
        get { return point_alpha_.Count; }
    }

    [SerializeField] private List<float> point_alpha_ = new List<float>();


    public void resetCurrentdPoint()
    {
        resetPoint(current_idx_);
    }

    public void resetOldPoint()
    {
        resetPoint(old_idx_);
    }

    /// <summary>
    /// in_current_idx must be a valid index into point_alpha_; unlike setPoint, this method does
    /// not check it.
    /// </summary>
    public void resetPoint( int in_current_idx )
    {
        sprite_.color = new Color(
                                sprite_.color.r,
                                sprite_.color.g,
                                sprite_.color.b,
                                point_alpha_[in_current_idx]);
        enabled = true;

        old_idx_ = current_idx_;
        current_idx_ = in_current_idx;
        // A timer of 1 matches the end of a transition, and the component is left disabled so
        // Update does not overwrite the alpha just set.
        timer_ = 1.0f;
        enabled = false;
    }

    public void setPoint(int in_point_idx)
    {
        // A bad index only logs an error, and the current transition is left untouched.
        if (in_point_idx < 0 || point_alpha_.Count <= in_point_idx)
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

    protected override void Start() { }
    
    override protected void Update()
    {
        base.Update();

        float val = animation_.Evaluate(timer_);
        sprite_.color = new Color(
                                sprite_.color.r,
                                sprite_.color.g,
                                sprite_.color.b,
                                _calcPoint(val));
    }

    float _calcPoint(float in_param)
    {
        // A value of 1 gives the current point's alpha and 0 gives the old point's. For example,
        // old 0.2, current 1.0 and 0.5 give 1.0 + (0.2 - 1.0) * 0.5 = 0.6.
        float result = point_alpha_[current_idx_];
        result += (point_alpha_[old_idx_] - point_alpha_[current_idx_]) * (1.0f - in_param);
        return result;
    }
}
