/*
 * Moves the local position from where it was at Start toward goal_position_ by the value of
 * animation_ at the timer. The value is a plain linear factor: 0 gives the base, 1 gives the goal,
 * and other values overshoot. For example, base (0,0,0), goal (10,0,0) and 0.25 give (2.5,0,0).
 */
using UnityEngine;

public class GoalMoveAnimation : BaseAnimation
{
    public Vector3 base_position
    {
        get { return base_position_; }
        set { base_position_ = value; }
    }
    private Vector3 base_position_;

    public Vector3 goal_position
    {
        get { return goal_position_; }
        set { goal_position_ = value; }
    }
    [SerializeField] private Vector3 goal_position_;


    private UpdateDelegate update_delegate_;

    
    protected override void Start()
    {
        base.Start();

        // This overwrites any base_position assigned before Start.
        base_position_ = transform_.localPosition;
        update_delegate_ = new UpdateDelegate(_TowardGoal);
    }
    
    override protected void Update()
    {
        base.Update();

        float val = animation_.Evaluate(timer_);
        update_delegate_.Invoke(val);
    }

    void _TowardGoal(float in_param)
    {
        Vector3 delta = goal_position_ - base_position_;
        transform_.localPosition = base_position_ + in_param * delta;
    }
}
