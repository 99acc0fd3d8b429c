/*
 * Moves the object along one chosen local axis by the BaseAnimation curve's value at timer_ times
 * scale_, measured from the local position saved at Start; the other two coordinates keep their
 * current values.
 */
using UnityEngine;

public class TranslationAnimation : BaseAnimation {
	
	/// <summary>
	/// Assigning here replaces the origin the offset is added to, but Start overwrites it with the
	/// position at that moment.
	/// </summary>
	public Vector3 base_position { get { return base_position_; } set { base_position_ = value; } }
	public Axis set_axis { get { return axis_; } set { axis_ = value; } }
	public float set_scale { get { return scale_; } set { scale_ = value; } }

	public enum Axis
	{
		X,
		Y,
		Z,
	};
	
	private delegate void UpdateDelegate(float in_param);
	
	[SerializeField]
	private Axis axis_;
	
	[SerializeField]
	private float scale_ = 100;
	
	private Vector3 base_position_;
	
	private UpdateDelegate update_delegate_;
	
	protected override void Start ()
	{
		base.Start ();
		
		// 開始の座標を保存.
		base_position_ = transform_.localPosition;
	}
	
	protected override void Update ()
	{
		// The delegate is re-chosen every frame so a change to set_axis takes effect at once; it
		// must be set before the delegate is invoked below.
		AxisChange ();
		
		base.Update ();
		
		// 移動の変位.
		float displacement = animation_.Evaluate (timer_);
		
		// 座標更新.
		update_delegate_ (displacement * scale_);
	}
	
	private void AxisChange ()
	{
		switch (axis_) {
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
	
	/// <summary>
	/// With a base x of 10, a curve value of 0.5 and scale_ 100, x becomes 10 + 50 = 60.
	/// </summary>
	private void _AxisX (float in_param)
	{
		transform_.localPosition = new Vector3 ((base_position_.x + in_param), transform_.localPosition.y, transform_.localPosition.z);
	}
	
	private void _AxisY (float in_param)
	{
		transform_.localPosition = new Vector3 (transform_.localPosition.x, (base_position_.y + in_param), transform_.localPosition.z);
	}
	
	private void _AxisZ (float in_param)
	{
		transform_.localPosition = new Vector3 (transform_.localPosition.x, transform_.localPosition.y, (base_position_.z + in_param));
	}
}
