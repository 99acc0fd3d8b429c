/*
 * Scales the local scale from its value at Start toward target_scale_ by the value of animation_
 * at the timer. The value is a plain linear factor with no clamping. For example, base (1,1,1),
 * target (2,2,2) and 0.5 give (1.5,1.5,1.5). A base_scale assigned before Start is overwritten
 * there.
 */
using UnityEngine;

public class TargetScaleAnimation : BaseAnimation
{
    public Vector3 base_scale
    {
        get { return base_scale_; }
        set { base_scale_ = value; }
    }
    private Vector3 base_scale_;

    public Vector3 target_scale
    {
        get { return target_scale_; }
        set { target_scale_ = value; }
    }
    [SerializeField] private Vector3 target_scale_;


    private UpdateDelegate update_delegate_;

    
    protected override void Start()
    {
        base.Start();

        base_scale_ = transform_.localScale;
        update_delegate_ = new UpdateDelegate(_TowardTarget);
    }
    
    override protected void Update()
    {
        base.Update();

        float val = animation_.Evaluate(timer_);
        update_delegate_.Invoke(val);
    }

    void _TowardTarget(float in_param)
    {
        Vector3 delta = target_scale_ - base_scale_;
        transform_.localScale = base_scale_ + in_param * delta;
    }
}
