/*
 * Drives the tk2dTextMesh alpha from the animation curve, at time 0 in Start and then at timer_
 * every frame, keeping its red, green and blue.
 */
using UnityEngine;

public class tk2dTextAlphaAnimation : BaseAnimation 
{
	private tk2dTextMesh text_;
	
	protected override void Start ()
	{
		base.Start ();
		
		text_ = gameObject.GetComponent<tk2dTextMesh>();
		
		var alpha_value = animation_.Evaluate (0.0f);
		text_.color = new Color(text_.color.r, text_.color.g, text_.color.b, alpha_value);
	}

	protected override void Update ()
	{
		base.Update ();
		
		var alpha_value = animation_.Evaluate (timer_);
		text_.color = new Color(text_.color.r, text_.color.g, text_.color.b, alpha_value);
	}
}
