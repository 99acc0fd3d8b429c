/*
 * Applies a uniform local scale equal to the curve value at the timer times size_. reset and
 * resetEnd stop the animation and pose the object at the curve's first or last key.
 */
using UnityEngine;

public class ScaleAnimation : BaseAnimation
{
	[SerializeField]
	private float size_ = 1.0f;

	public void reset()
	{
		// Caches transform_ even before Unity's Start runs; any auto-play it triggers is cancelled
		// on the next line.
		base.Start();

		enabled = false;
		timer_ = start_time;
		float 	scale = animation_.Evaluate( start_time ) * size_;
		transform_.localScale = new Vector3( scale, scale, scale );
	}

	public void resetEnd()
	{
		base.Start();

		enabled = false;
		timer_ = end_time;
		float 	scale = animation_.Evaluate( end_time ) * size_;
		transform_.localScale = new Vector3( scale, scale, scale );
	}

	protected override void Start()
	{
		base.Start();

		float 			scale	= animation_.Evaluate( 0.0f ) * size_;
		transform_.localScale	= new Vector3( scale, scale, scale );
	}

	protected override void Update()
	{
		base.Update();

		float 			scale	= animation_.Evaluate( timer_ ) * size_;
		transform_.localScale	= new Vector3( scale, scale, scale );
	}
}
