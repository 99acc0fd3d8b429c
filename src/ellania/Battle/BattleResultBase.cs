/*
 * Base for each result screen panel. It runs a slide-in, a wait for a tap and a slide-out, each as
 * a coroutine that waits one frame, plays animations on active objects, polls them once per frame
 * and then calls the optional callback. A tap counts only when the touch object moved less than 5
 * units between OnDown and OnClick. Subclasses override Init or the Play methods and call the base
 * versions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace ellania.Battle {
	public class BattleResultBase : MonoBehaviour {
		public delegate void Callback ();

		/// <summary>
		/// Set by OnClick or the is_touch setter and cleared by Reset; touchWait polls it.
		/// </summary>
		private bool is_touch_;

		private Vector3 old_position_ = Vector3.zero;

		[SerializeField]
		private GameObject touch_obj_;

		[SerializeField]
		private List<BaseAnimation> in_anime_list_ = new List<BaseAnimation>();
		[SerializeField]
		private List<TranslationAnimation> out_anime_list_ = new List<TranslationAnimation>();
		
		public bool is_touch {
			get { return is_touch_; }
			set { is_touch_ = value; }
		}

		public virtual void Init() {
			Reset ();
		}
		
		public virtual void Reset() {
			is_touch_ = false;
		}

		public virtual void PlaySlideIn(Callback callback = null) {
			StartCoroutine (slideIn (callback));
		}

		public virtual void PlayTouchWait(Callback callback = null) {
			StartCoroutine (touchWait (callback));
		}

		public virtual void PlaySlideOut(Callback callback = null) {
			StartCoroutine (slideOut(callback));
		}

		/// <summary>
		/// Example: a press at (0, 0, 0) released with the object at (3, 4, 0) is exactly 5 apart
		/// and does not count; any smaller distance does.
		/// </summary>
		public void OnClick() {
			float distance = Vector3.Distance (old_position_, touch_obj_.transform.position);
			if (distance < 5.0f) {
				is_touch_ = true;
			}
		}

		public void OnDown() {
			old_position_ = touch_obj_.transform.position;
		}

		/// <summary>
		/// Recurses through all descendants; the layer of trans itself is left as it is.
		/// </summary>
		public void SetLayerAllChildren(Transform trans, int layer) {
			foreach (Transform t in trans) {
				t.gameObject.layer = layer;
				SetLayerAllChildren (t, layer);
			}
		}

		private IEnumerator slideIn(Callback callback = null) {
			yield return null;

			// Animations on inactive objects are neither started nor waited for.
			foreach (BaseAnimation anime in in_anime_list_) {
				if (anime.gameObject.activeSelf) {
					anime.play ();
				}
			}
			
			while (true) {
				bool is_end = true;
				foreach (BaseAnimation anime in in_anime_list_) {
					if( anime.gameObject.activeSelf ){
						if( !anime.isEnd () ){
							is_end = false;
						}
					}
				}
				
				if( is_end ){
					break;
				}
				
				yield return null;
			}

			if (callback != null) {
				callback ();
			}

			yield return null;
		}

		private IEnumerator touchWait(Callback callback = null) {
			yield return null;

			while (true) {
				if (is_touch_) {
					break;
				}

				yield return null;
			}
			
			if (callback != null) {
				callback ();
			}

			yield return null;
		}

		private IEnumerator slideOut(Callback callback = null) {
			yield return null;

			foreach (TranslationAnimation anime in out_anime_list_) {
				if (anime.gameObject.activeSelf) {
					// Y-axis animations have set_scale negated each time this runs; all of them
					// restart from the current local position.
					if( anime.set_axis == TranslationAnimation.Axis.Y ){
						anime.set_scale = -anime.set_scale;
						
						anime.base_position = anime.transform.localPosition;
						
						anime.play ();
					}
					else{
						anime.base_position = anime.transform.localPosition;
						
						anime.play ();
					}
				}
			}
			
			while (true) {
				bool is_end = true;
				foreach (TranslationAnimation anime in out_anime_list_) {
					if( anime.gameObject.activeSelf ){
						if( !anime.isEnd () ){
							is_end = false;
						}
					}
				}
				
				if( is_end ){
					break;
				}
				
				yield return null;
			}

			if (callback != null) {
				callback ();
			}

			yield return null;
		}
	}
}
