/*
 * Scales one serialized axis by the curve value at the timer, holding the other two axes at 1.
 * Start binds the matching setter to a delegate once, so Update only evaluates the curve and calls
 * it.
 */
using UnityEngine;

public class ScaleAxisAnimation : BaseAnimation
{
	private delegate void UpdateDelegate( float in_param );

	enum Axis
	{
		X,
		Y,
		Z,
	}

	[SerializeField]
	private Axis axis_;
	private Vector3 base_scale_;
	private UpdateDelegate update_delegate_;


	protected override void Start()
	{
		base.Start();

		float scale = animation_.Evaluate( 0.0f );
		// This first pose is uniform, so all three axes show the curve's value at 0. The first
		// Update then resets the other two axes to 1.
		transform_.localScale = new Vector3( scale, scale, scale );

		switch( axis_ )
		{
		case Axis.X:
			update_delegate_ = _AxisX;
			break;
		case Axis.Y:
			update_delegate_ = _AxisY;
			break;
		case Axis.Z:
			update_delegate_ = _AxisZ;
			break;
		}
	}

	protected override void Update()
	{
		base.Update();

		float scale = animation_.Evaluate( timer_ );
		// The delegate is bound only in Start.
		update_delegate_( scale );
	}


	private void _AxisX( float in_param )
	{
		transform_.localScale = new Vector3( in_param, 1.0f, 1.0f );
	}

	private void _AxisY( float in_param )
	{
		transform_.localScale = new Vector3( 1.0f, in_param, 1.0f );
	}

	private void _AxisZ( float in_param )
	{
		transform_.localScale = new Vector3( 1.0f, 1.0f, in_param );
	}
}
