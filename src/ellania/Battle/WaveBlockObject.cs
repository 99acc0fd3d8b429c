/*
 * Points a wave arrow left or right and raises on_end with itself once time_ seconds have passed
 * since it was enabled.
 */
using System;
using UnityEngine;

namespace ellania.Battle
{
	public class WaveBlockObject : MonoBehaviour
	{
		public event Action< WaveBlockObject > on_end;
		
		[SerializeField]
		private Transform arrow_scale_transform_;
		[SerializeField]
		private Transform arrow_transform_;
		[SerializeField]
		private Transform label_transform_;
		
		private float timer_;
		[SerializeField]
		private float time_ = 1f;

		public void SetDirection( CharacterVisualObject.Direction direction )
		{
			Vector3 scale = Vector3.one;
			if ( direction == CharacterVisualObject.Direction.kLeft )
			{
				scale.x = -scale.x;
			}
			
			arrow_scale_transform_.localScale = scale;
			
			// The label is placed at the arrow's world position, offset by -0.1 on z.
			label_transform_.position = arrow_transform_.position + new Vector3( 0f, 0f, -0.1f );
		}

		private void Update()
		{
			timer_ += Time.deltaTime;
			
			// on_end is raised on each frame from this point until the object is disabled or
			// re-enabled.
			if ( timer_ >= time_ )
			{
				if ( on_end != null ) on_end( this );
			}
		}

		private void OnEnable()
		{
			timer_ = 0f;
		}
	}
}
