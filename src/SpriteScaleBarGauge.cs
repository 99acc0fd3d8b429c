/****************************************************/
/*! SpriteScaleBarGauge.cs
 *  sprite用ゲージ.
 */

using UnityEngine;

/// <summary>
/// sprite用ゲージ.
/// </summary>
[ExecuteInEditMode]
public class SpriteScaleBarGauge : BarGauge{
	// member

	// [SerializeField].
	//! 対象となるスプライト
	[SerializeField] private tk2dSprite	sprite_			= null;
	//! スプライトの元幅
	[SerializeField] private float		length_			= 0.0f;
	//! 位置調整ON/OFF
	[SerializeField] private bool		is_adjust_position_	= false;
	
	//! 位置調整用
	private Vector3	adjust_position_ = Vector3.zero;

	// accessor

	// [SerializeField].
	public tk2dSprite sprite { get{ return sprite_; } set { sprite_ = value; UpdateGauge(); } }
	/// <summary>
	/// A new length_ reapplies the gauge at once. The sprite setter reapplies it even when the
	/// value is the same.
	/// </summary>
	public float length { get{ return length_; } set { if( length_ != value ) { length_ = value; UpdateGauge(); } } }
	public bool is_adjust_position
	{
		get { return is_adjust_position_; }
		set {
			if( value != is_adjust_position_ )
			{
				is_adjust_position_ = value;
				// The base position is captured at the moment this is switched on, so the sprite
				// should be at its unadjusted place then.
				if( is_adjust_position_ ) {
					// 有効になったら基準位置をリセット
					ResetAdjustPosition();
				}
			}
		}
	}

	/// <summary>
	/// 更新処理.
	/// </summary>
	public override void UpdateGauge()
	{
		if( sprite_ == null ) {
			return;
		}

		tk2dSpriteDefinition	def = sprite_.GetCurrentSpriteDef();
		// boundsData[0] and [1] serve as center and size, the sprite's extent at scale 1.
		Bounds	bounds = new Bounds( def.boundsData[0], def.boundsData[1] );

		// 横方向
		if( direction == Direction.Left || direction == Direction.Right ) {
			float	scale_x = 0.0f;
			float	size_x = Mathf.Abs( bounds.size.x );
			if( max > 0.0f && size_x > 0.0f ) {
				// now/max is mapped onto length_. For example, length_ 200, now 30, max 60 and
				// width 100 give scale_x 1. A zero max or zero size leaves the scale at 0, which
				// collapses the bar.
				scale_x = ((float)length_ * (now / max)) / size_x;
			}

			sprite_.scale = new Vector3( scale_x, sprite_.scale.y, sprite_.scale.z );
			
			// 位置調整
			if( is_adjust_position_ ) {
				Vector3	position = adjust_position_;
				// Shifting by edge * (1 - scale) pins one edge: Left pins bounds.max.x and Right
				// pins bounds.min.x. With max.x 50 at scale 0.4 the shift is 30, so the right edge
				// stays at 50.
				if( direction == Direction.Left ) {
					position.x += bounds.max.x * (1.0f - scale_x);
				} else {
					position.x += bounds.min.x * (1.0f - scale_x);
				}
				sprite_.transform.localPosition = position;
			}
		}
		else if( direction == Direction.Up || direction == Direction.Down ){
			float	scale_y = 0.0f;
			float size_y = Mathf.Abs( bounds.size.y );
			if( max > 0.0f && size_y > 0.0f ) {
				scale_y = ((float)length_ * (now / max)) / size_y;
			}

			sprite_.scale = new Vector3( sprite_.scale.x, scale_y, sprite_.scale.z );
			
			// 位置調整
			if( is_adjust_position_ ) {
				Vector3	position = adjust_position_;
				// Up pins the bottom edge (bounds.min.y) and Down pins the top edge
				// (bounds.max.y).
				if( direction == Direction.Up ) {
					position.y += bounds.min.y * (1.0f - scale_y);
				} else {
					position.y += bounds.max.y * (1.0f - scale_y);
				}
				sprite_.transform.localPosition = position;
			}
		}
	}

	/// <summary>
	/// ローカルposition調整をリセット.
	/// </summary>
	public void ResetAdjustPosition()
	{
		// Later position adjustments are offsets from this captured local position.
		adjust_position_ = sprite_.transform.localPosition;
	}
	
	/// <summary>
	/// スプライトの大きさを長さに反映する
	/// </summary>
	public void SetLengthBySpriteBounds()
	{
		if( sprite_ != null ) {
			tk2dSpriteDefinition	def = sprite_.GetCurrentSpriteDef();
			Bounds	bounds = new Bounds( def.boundsData[0], def.boundsData[1] );

			// 横方向
			if( direction == Direction.Left || direction == Direction.Right ) {
				// The full-scale length becomes the sprite's own size on the gauge axis, so now ==
				// max shows it at scale 1.
				length_ = Mathf.Abs( bounds.size.x );
			} else if( direction == Direction.Up || direction == Direction.Down ){
				length_ = Mathf.Abs( bounds.size.y );
			}
		}
	}
	
	/// <summary>
	/// awake.
	/// </summary>
	private void Awake()
	{
		// Only a sprite found automatically gets its length from its bounds; an assigned sprite
		// keeps the serialized length_.
		if( sprite_ == null ) {
			sprite_ = gameObject.GetComponent<tk2dSprite>();
			SetLengthBySpriteBounds();
		}

		if( is_adjust_position_ ) {
			// 位置調整を行う場合は、初期位置がゼロ扱いの必要があるので、リセット
			ResetAdjustPosition();
		}
	}
}
