/*
 * Each time the mark is enabled it starts transparent at scale_ and fades in over time_ seconds
 * while shrinking linearly to scale 1. With 0.3 s and 2, after 0.15 s the alpha is 0.5 and the
 * scale 1.5.
 */
using UnityEngine;

namespace ellania.Battle
{
	public class PlayerCharacterInformationOrderMark : MonoBehaviour
	{
		private void Update()
		{
			if (this.timer_ < this.time_) {
				this.timer_ += Time.deltaTime;
				// Clamped so the last frame reaches alpha 1 and scale 1 exactly, and later frames
				// skip the block.
				if (this.timer_ >= this.time_) {
					this.timer_ = this.time_;
				}
				float time = this.timer_ / this.time_;
				this.sprite_.color = new Color(1f, 1f, 1f, time);
				float scale = Mathf.Lerp(this.scale_, 1f, time);
				this.sprite_.scale = Vector3.one * scale;
			}
		}
		
		private void OnEnable()
		{
			this.timer_ = 0f;
			this.sprite_.color = new Color(1f, 1f, 1f, 0f);
			this.sprite_.scale = Vector3.one * this.scale_;
		}

		private float timer_;
		[SerializeField] private tk2dSprite sprite_;
		[SerializeField] private float time_ = 0.3f;
		[SerializeField] private float scale_ = 2f;
	}
}
