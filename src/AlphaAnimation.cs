/*
 * Sets a tk2d sprite's alpha to the value of animation_ at the animation timer, times alpha_, and
 * keeps its RGB unchanged. Start falls back to a sprite on the same object and applies the
 * start_time value before the first Update. reset rewinds to start_time and applies that value at
 * once.
 */
using UnityEngine;

public class AlphaAnimation : BaseAnimation
{
    [SerializeField] tk2dBaseSprite sprite_ = null;
    /// <summary>
    /// Upper bound on opacity: a value of 0.5 from animation_ with alpha_ 0.8 gives alpha 0.4.
    /// </summary>
    [SerializeField] float alpha_ = 1.0f;


    public void reset()
    {
        // A disabled behaviour gets no Update calls, so the start alpha applied below stays until
        // the component is enabled again.
        enabled = false;
        timer_ = start_time;
        float alpha = animation_.Evaluate(start_time);
        sprite_.color = new Color(
                    sprite_.color.r,
                    sprite_.color.g,
                    sprite_.color.b,
                    alpha * alpha_);
    }


    protected override void Start()
    {
        base.Start();
        
        // An inspector-assigned sprite takes precedence; otherwise the sprite on this GameObject
        // is used.
        if (sprite_ == null)
        {
            sprite_ = gameObject.GetComponent<tk2dBaseSprite>();
        }

        float alpha = animation_.Evaluate(start_time);
        sprite_.color = new Color(
                    sprite_.color.r,
                    sprite_.color.g,
                    sprite_.color.b,
                    alpha * alpha_);
    }

    override protected void Update()
    {
        base.Update();

        float alpha = animation_.Evaluate(timer_);
        sprite_.color = new Color(
                    sprite_.color.r,
                    sprite_.color.g,
                    sprite_.color.b,
                    alpha * alpha_);
    }
}
