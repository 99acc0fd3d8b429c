/*
 * Slides the object along local x from 0 to distance_ every time_ seconds and then snaps it back;
 * y and z are left unchanged.
 */
using UnityEngine;

namespace ellania.Battle
{
	public class WarningLoop : MonoBehaviour
	{
		private Transform transform_;
		
		private float timer_;
		
		[SerializeField]
		private float distance_;
		
		[SerializeField]
		private float time_ = 1f;
		
		private void Start()
		{
			transform_ = transform;
		}

		private void Update()
		{
			timer_ += Time.deltaTime;
			if ( timer_ > time_ )
			{
				timer_ -= time_;
			}
			
			Vector3 position = transform_.localPosition;
			position.x = distance_ * ( timer_ / time_ );
			transform_.localPosition = position;
		}
	}
}
