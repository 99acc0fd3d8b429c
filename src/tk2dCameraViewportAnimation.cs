/*
 * Drives one field of a tk2dCamera's viewport rect from an animation curve. Start caches the
 * camera and its starting rect and picks one of four setters from position_. Each Update evaluates
 * the curve at the current timer and passes the value to that setter. The setter writes the value
 * as that field's absolute value, and the other three fields keep their starting values.
 */
using UnityEngine;

public class tk2dCameraViewportAnimation : BaseAnimation
{
        [SerializeField]
        private POSITION position_;
        private Vector3 base_scale_;
	private UpdateDelegate update_delegate_;
        private tk2dCamera camera_;
        private Rect base_rect_;

        private enum POSITION
        {
                X,
                Y,
                W,
                H
        }

        protected override void Start()
        {
                base.Start ();

                camera_ = gameObject.GetComponent<tk2dCamera>();
                // Captured once, so the fields not being animated are always rebuilt from the
                // starting rect, never from the previous frame.
                base_rect_ = camera_.CameraSettings.rect;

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
		update_delegate_.Invoke (in_param);
        }

	private void _AxisX(float in_param)
	{
		camera_.CameraSettings.rect = new Rect(in_param, base_rect_.y, base_rect_.width, base_rect_.height);
	}

	private void _AxisY(float in_param)
	{
		camera_.CameraSettings.rect = new Rect(base_rect_.x, in_param, base_rect_.width, base_rect_.height);
	}

	private void _AxisW(float in_param)
	{
		camera_.CameraSettings.rect = new Rect(base_rect_.x, base_rect_.y, in_param, base_rect_.height);
	}

	private void _AxisH(float in_param)
	{
		camera_.CameraSettings.rect = new Rect(base_rect_.x, base_rect_.y, base_rect_.width, in_param);
	}
}
