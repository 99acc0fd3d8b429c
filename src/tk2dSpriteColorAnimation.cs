/*
 * Sets the sprite's red, green and blue together to the animation curve's value, at time 0 in
 * Start and at timer_ in each Update, keeping the sprite's alpha.
 */
using UnityEngine;

/// <summary>
/// tk2dSprite用 色アニメ.
/// </summary>
public class tk2dSpriteColorAnimation : BaseAnimation 
{
	public tk2dBaseSprite sprite { set { sprite_ = value; } }
	
	private tk2dBaseSprite sprite_;
	
	protected override void Start ()
	{
		base.Start ();
		
		// A sprite assigned through the property before Start is used instead of the one found on
		// this GameObject.
		if (sprite_ == null)
		{
			sprite_ = gameObject.GetComponent<tk2dBaseSprite>();
		}
		
		var color_num = animation_.Evaluate (0.0f);
		sprite_.color = new Color(color_num, color_num, color_num, sprite_.color.a);
	}

	protected override void Update ()
	{
		base.Update ();
		
		var color_num = animation_.Evaluate (timer_);
		sprite_.color = new Color(color_num, color_num, color_num, sprite_.color.a);
	}
}
