/*
 * Shows a BarGauge's fill by clipping a tk2d clipped sprite: UpdateGauge turns the inherited
 * now/max ratio into the sprite's normalized ClipRect along the chosen direction, and
 * ExecuteInEditMode lets this run in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ClippedSpriteBarGauge : BarGauge {

	[SerializeField]
	private tk2dClippedSprite sprite_;

	public tk2dClippedSprite sprite
	{
		get { return sprite_; }
		set {
			sprite_ = value;
			UpdateGauge();
		}
	}

//--- Function

	void Awake()
	{
		if(sprite_ == null){
			sprite_ = gameObject.GetComponent<tk2dClippedSprite>();
		}
	}

	public override void UpdateGauge()
	{
		if(sprite_ == null){
			return;
		}
		
		// Example: now 30, max 120 gives 0.25; Left with a positive x scale sets xMin 0.75 and
		// xMax 1, so the quarter at the right edge stays visible. A negative scale mirrors the
		// sprite, so the opposite side is kept.
		float par = (max > 0f)? now / max : 0f;
		
		Rect rect = sprite_.ClipRect;
		switch(direction){
		case Direction.Left:
			if(sprite_.scale.x >= 0f){
				rect.xMin = 1f - par;
				rect.xMax = 1f;
			}
			else{
				rect.xMin = 0f;
				rect.xMax = par;
			}
			break;
			
		case Direction.Right:
			if(sprite_.scale.x >= 0f){
				rect.xMin = 0f;
				rect.xMax = par;
			}
			else{
				rect.xMin = 1f - par;
				rect.xMax = 1f;
			}
			break;
			
		case Direction.Up:
			if(sprite_.scale.y >= 0f){
				rect.yMin = 0f;
				rect.yMax = par;
			}
			else{
				rect.yMin = 1f - par;
				rect.yMax = 1f;
			}
			break;
			
		case Direction.Down:
			if(sprite_.scale.y >= 0f){
				rect.yMin = 1f - par;
				rect.yMax = 1f;
			}
			else{
				rect.yMin = 0f;
				rect.yMax = par;
			}
			break;
		}
		
		sprite_.ClipRect = rect;
	}
}
