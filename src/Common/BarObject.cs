/*
 * Animates the tk2dSprite's x scale from draw_progress toward now_progress, one percent each time
 * move_time_ seconds accumulate, starting at zero width from Awake.
 */
using UnityEngine;

namespace Common
{
	// バー１つのデータ.
	public class BarObject : MonoBehaviour {
		// 表示percent.
		public int draw_progress {get;private set;}
		// 現在percent.
		public int now_progress {get;set;}

		private tk2dSprite sprite_;
		private float elapsed_time_;

		[SerializeField]
		private float move_time_ = 1.0f;
		
		void Awake()
		{
			sprite_ = GetComponent<tk2dSprite>();
			draw_progress = 0;
			now_progress = 0;
			sprite_.scale = new Vector3(0, 1, 1);
		}

		void Update()
		{
			if (draw_progress != now_progress)
			{
				elapsed_time_ += Time.deltaTime;
				
				if (elapsed_time_ >= move_time_)
				{
					// Steps by exactly one toward the target, so with move_time_ 1.0 going from 0
					// to 50 takes about 50 seconds, and 100 gives x scale 1.0.
					draw_progress += draw_progress < now_progress ? 1 : -1;
					sprite_.scale = new Vector3(draw_progress / (float)100, 1, 1);
				}
				else
				{
					return;
				}
			}
			// Reached after a step or when already caught up, so the timer restarts from zero for
			// the next step.
			elapsed_time_ = 0;
		}
	}
}
