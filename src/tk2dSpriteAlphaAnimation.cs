/*
 * Sets a tk2d sprite's alpha from an animation curve while keeping its RGB, falling back to the
 * sprite on this GameObject if none was assigned.
 */
using UnityEngine;

public class tk2dSpriteAlphaAnimation : BaseAnimation
{
        private tk2dBaseSprite sprite_;

	public tk2dBaseSprite sprite
	{
		set
		{
			sprite_ = value;
		}
	}

        protected override void Start()
        {
                base.Start ();

		if (sprite_ == null)
		{
			sprite_ = gameObject.GetComponent<tk2dBaseSprite>();
		}

		// Applies the curve's value at time zero at once, before any Update runs.
		float value = animation_.Evaluate (0);
		sprite_.color = new Color(sprite_.color.r, sprite_.color.g, sprite_.color.b, value);
        }

        protected override void Update()
        {
		base.Update ();

		float value = animation_.Evaluate (timer_);
		sprite_.color = new Color(sprite_.color.r, sprite_.color.g, sprite_.color.b, value);

        }
}
