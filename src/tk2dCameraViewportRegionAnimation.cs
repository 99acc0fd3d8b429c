/*
 * Shifts one component of a tk2dCamera's viewportRegion by a whole-number offset taken from an
 * animation curve. Start caches the camera and its starting region and picks a setter from
 * position_. Each Update scales the curve value by scale_, rounds it, and adds it to that
 * component of the starting region. reset puts the starting region back.
 */
using UnityEngine;

public class tk2dCameraViewportRegionAnimation : BaseAnimation
{
        [SerializeField]
        private POSITION position_;
        private UpdateDelegate update_delegate_;
	[SerializeField]
	private int scale_ = 100;
        private tk2dCamera camera_;
	private Vector4 base_region_;

        private enum POSITION
        {
                X,
                Y,
                W,
                H
        }

	/// <summary>
	/// Does nothing until Start has cached the camera.
	/// </summary>
	public void reset()
	{
		if (camera_ != null)
		{
			camera_.viewportRegion = base_region_;
		}
	}

        protected override void Start()
        {
                base.Start ();

                camera_ = gameObject.GetComponent<tk2dCamera>();
		base_region_ = camera_.viewportRegion;

                switch (position_)
                {
                case POSITION.X:
			update_delegate_ = _AxisX;
			break;
                case POSITION.Y:
			update_delegate_ = _AxisY;
			break;
                case POSITION.W:
			update_delegate_ = _AxisW;
			break;
                case POSITION.H:
			update_delegate_ = _AxisH;
			break;
                }
        }

        protected override void Update()
        {
		base.Update ();

		float in_param = animation_.Evaluate (timer_);
		// With scale_ 100, a curve value of 0.237 becomes Round(23.7) = 24, so on X the region's x
		// is the starting x plus 24.
		update_delegate_.Invoke (Mathf.Round(in_param * scale_));
        }

	private void _AxisX(float in_param)
	{
		camera_.viewportRegion = new Vector4(base_region_.x + in_param, base_region_.y, base_region_.z, base_region_.w);
	}

	private void _AxisY(float in_param)
	{
		camera_.viewportRegion = new Vector4(base_region_.x, base_region_.y + in_param, base_region_.z, base_region_.w);
	}

	private void _AxisW(float in_param)
	{
		camera_.viewportRegion = new Vector4(base_region_.x, base_region_.y, base_region_.z + in_param, base_region_.w);
	}

	private void _AxisH(float in_param)
	{
		camera_.viewportRegion = new Vector4(base_region_.x, base_region_.y, base_region_.z, base_region_.w + in_param);
	}
}
