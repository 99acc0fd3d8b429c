/*
 * Spins about Z by speed_ degrees per frame without the curve timer, wrapping the angle into
 * 0–360.
 */
using UnityEngine;

public class RotationAnimationZ : BaseAnimation
{
	private float current_rotate_;
	[SerializeField]
	private float speed_ = 0.01f;

	protected override void Start()
	{
		base.Start();
		current_rotate_ = 0.0f;
	}

	protected override void Update()
	{
		current_rotate_ += speed_;
		// Covers negative speeds: -0.01 from 0 gives 359.99.
		if( current_rotate_ < 0 )
		{
			current_rotate_ += 360;
		}
		if( 360 < current_rotate_ )
		{
			current_rotate_ -= 360.0f;
		}
		transform_.eulerAngles = new Vector3( transform_.eulerAngles.x, transform_.eulerAngles.y, current_rotate_ );
	}
}
