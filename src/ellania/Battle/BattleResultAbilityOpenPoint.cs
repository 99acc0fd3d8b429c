/*
 * Plays a point-gained effect: the main scale animation starts at once, and each PointEffect in
 * the serialized list plays in turn, half a second apart. reset and resetEnd rewind the main
 * animation to its start or to its end, and both reset every effect to its start.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Battle
{
	public class BattleResultAbilityOpenPoint : MonoBehaviour
	{
		[SerializeField]
        private ScaleAnimation scale_anime_;

		[SerializeField]
		private List<PointEffect> effect_list_ = new List<PointEffect>();


		public void reset()
        {
			this.scale_anime_.reset();

			foreach (var effect in this.effect_list_)
			{
				effect.reset();
			}
        }

		public void resetEnd()
		{
			this.scale_anime_.resetEnd();

			foreach (var effect in this.effect_list_)
			{
				effect.reset();
			}
		}

        public void play()
        {
			this.StartCoroutine(this.playCoroutine());
        }

		private IEnumerator playCoroutine()
		{
			this.scale_anime_.play();

			foreach (var effect in this.effect_list_)
			{
				effect.play();

				// The wait follows every effect, including the last. With three effects, the last
				// one starts 1.0 s after the first, and the coroutine ends about 1.5 s after the
				// first.
				yield return new WaitForSeconds(0.5f);
			}

			yield return null;
		}

		[Serializable]
		public class PointEffect
		{
			[SerializeField]
			private ScaleAnimation scale_anime_;

			[SerializeField]
			private AlphaAnimation alpha_anime_;


			public void play()
			{
				this.scale_anime_.play();

				// The alpha animation runs in reverse while the scale animation plays forward.
				this.alpha_anime_.reverse();
			}

			public void reset()
			{
				this.scale_anime_.reset();

				this.alpha_anime_.reset();
			}
		}
	}
}
