/*
 * After start is called, plays each TranslationAnimation once its start time has passed, then
 * disables itself when every entry has played.
 */
using UnityEngine;

namespace ellania.Tournament
{
	public class MoveAnimeController : MonoBehaviour
	{
		[System.Serializable]
		private class AnimeData
		{
			public float start_time_ = 0;
			public TranslationAnimation anim_;
		}

		[SerializeField]
		private AnimeData[] anim_list_;

		private float current_time_ = 0;
		private int current_index_ = 0;
		
		public void start()
		{
			current_time_ = 0;
			current_index_ = 0;
			this.enabled = true;
		}

		private void Update()
		{
			current_time_ += Time.deltaTime;

			// Entries fire in array order, and the loop stops at the first one still in the
			// future, so anim_list_ must be sorted by start_time_. With times 0 and 0.5, the first
			// plays on the first frame and the second once 0.5 s have passed.
			for (int i = current_index_;i < anim_list_.Length;i++)
			{
				var anime_data = anim_list_[i];
				if (anime_data.start_time_ > current_time_)
				{
					break;
				}
				anime_data.anim_.play();
				current_index_ = i + 1;
			}

			if (current_index_ >= anim_list_.Length)
			{
				this.enabled = false;
			}
		}
	}
}
