/*
 * Sets a TextMesh's alpha straight to the value of animation_ at the timer, keeping its RGB. Start
 * applies the value at time 0 before the first Update.
 */
using UnityEngine;

public class TextMeshAlphaAnimation : BaseAnimation
{
    private TextMesh text_;

    protected override void Start()
    {
        base.Start();

        text_ = gameObject.GetComponent<TextMesh>();

        // The initial alpha uses time 0, not start_time as AlphaAnimation does, and there is no
        // alpha_ multiplier.
        float val = animation_.Evaluate(0.0f);
        text_.color = new Color(
            text_.color.r,
            text_.color.g,
            text_.color.b,
            val);
    }

    override protected void Update()
    {
        base.Update();

        float val = animation_.Evaluate(timer_);
        text_.color = new Color(
            text_.color.r,
            text_.color.g,
            text_.color.b,
            val);
    }
}
