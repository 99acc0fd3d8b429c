/*
 * Wraps the tk2dSpriteAlphaAnimation on the same GameObject so its fade can be played forward or
 * reversed. After a reverse, the object hides itself once the fade ends. Awake caches the
 * component, so play and reverse must come after it.
 */
using UnityEngine;
using System.Collections;

namespace ellania.Gasha
{
    public class AlphaAnimObject : MonoBehaviour {
        private tk2dSpriteAlphaAnimation	alpha_anim_;
        public void play() {
            _play_alpha_anim();
        }

        public void reverse() {
            _reverse_alpha_anim();
        }
        private void _play_alpha_anim() {
            alpha_anim_.play();
        }

        private void _reverse_alpha_anim() {
            StartCoroutine(reverseAnimCallback());
        }

        /// <summary>
        /// Polls about every 0.033 seconds until the reversed fade ends, then deactivates the
        /// GameObject. The do-while waits at least one interval even if isEnd is already true.
        /// </summary>
        private IEnumerator reverseAnimCallback() {
            alpha_anim_.reverse();
            do {
                yield return new WaitForSeconds(0.033f);
            } while (!alpha_anim_.isEnd());
            gameObject.SetActive(false);
        }

        private void Awake() {
            alpha_anim_ = gameObject.GetComponent<tk2dSpriteAlphaAnimation>();
        }
    }
}
