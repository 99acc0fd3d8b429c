/*
 * Animates a tk2d sprite's alpha over time: each frame adds the frame time to a running clock and
 * sets alpha to the curve's value at that time, keeping the RGB read in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Common {
public sealed class FlashSprite : MonoBehaviour {

	[SerializeField]
	private AnimationCurve flash_animation_curve_ = null;

	private tk2dSprite sprite_;
	private float elapsed_time_;

	Color sprite_color_ = Color.black;

//--- Function

	void Awake()
	{
		sprite_ = this.GetComponent<tk2dSprite>();
		sprite_color_ = sprite_.color;
	}

	void Update()
	{
		elapsed_time_ += Time.deltaTime;
		sprite_.color = new Color(sprite_color_.r,sprite_color_.g , sprite_color_.b , flash_animation_curve_.Evaluate(elapsed_time_));

	}
}
}
