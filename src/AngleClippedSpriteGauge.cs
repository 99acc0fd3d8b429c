/*
 * Shows the gauge's now/max ratio as a sweep angle on an AngleClippedSprite, scaled by max_angle_.
 * For example, now 30, max 120 and max_angle 360 give a 90° slice. A max of zero or less gives 0°.
 */
using UnityEngine;

public class AngleClippedSpriteGauge : Gauge
{
    [SerializeField] private AngleClippedSprite sprite_ = null;

    [SerializeField] private float max_angle_ = 360.0f;

    public AngleClippedSprite sprite
    {
        get { return sprite_; }
        set
        {
            sprite_ = value;
            UpdateGauge();
        }
    }
    
    public float max_angle
    {
        get { return max_angle_; }
        set
        {
            max_angle_ = value;
            UpdateGauge();
        }
    }


    void Awake()
    {
        if (sprite_ == null)
        {
            sprite_ = gameObject.GetComponent<AngleClippedSprite>();
        }
    }

    public override void UpdateGauge()
    {
        if (sprite_ == null) { return; }
        
        float wm = (max > 0) ? (now / max) : 0;
        // The draw_angle setter clamps to ±360 and rebuilds only when the value changes.
        sprite_.draw_angle = max_angle_ * wm;
    }
}
