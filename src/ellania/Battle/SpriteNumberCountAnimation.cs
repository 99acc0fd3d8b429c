/*
 * Counts a SpriteNumber display from the value it currently shows toward a target over time_
 * seconds. The component is enabled only while a change is pending and switches itself off once
 * the target is shown.
 */
using UnityEngine;

namespace ellania.Battle
{
	public class SpriteNumberCountAnimation : MonoBehaviour
	{
		private int value_;
		[SerializeField]
		private SpriteNumber number_;
		public int value { get { return value_; } set { SetValue( value ); } }

		private int last_value_;
		
		private int display_value_;

		[SerializeField]
		private float time_ = 0.5f;
		
		private float timer_;

		public void SetValue( int value )
		{
			value_ = value;
			// Starting from display_value_ lets a target set mid-count continue from the number on
			// screen.
			last_value_ = display_value_;

			timer_ = 0f;
			
			enabled = last_value_ != value_;
		}

		public void SetDirectValue( int value )
		{
			value_ = value;
			last_value_ = value_;
			display_value_ = value_;
			number_.number = display_value_;

			enabled = false;
		}

		private void Update()
		{
			if( last_value_ != value_ )
			{
				timer_ += Time.deltaTime;
				if( timer_ < time_ )
				{
					float t = timer_ / time_;
					// Values are floored; counting from 10 to 0 at t 0.25 gives 7.5, which shows
					// 7.
					display_value_ = Mathf.FloorToInt( Mathf.Lerp( last_value_, value_, t ) );
					number_.number = display_value_;
				}
				else
				{
					SetDirectValue( value_ );
				}
			}
			else
			{
				enabled = false;
			}
		}
	}
}
