/*
 * Base for a tk2d-driven item that receives its data through setItem and reacts to taps. Awake
 * hooks the tk2dUIItem's down and click events, and a click counts only if the object moved less
 * than 5 units between press and release.
 */
using UnityEngine;

namespace ellania {
	public abstract class BaseItem<Item> : MonoBehaviour {
		
		[SerializeField] protected tk2dUIItem ui_item_;
		
		private Vector3 old_position_ = Vector3.zero;
		
		protected GameObject owner_;

		public virtual int getWidth(){ return 0; }

		public abstract int getHeight ();
		public GameObject owner {
			set { owner_ = value; }
		}
		
		// 継承先にて使用する関数.
		public abstract void setItem(Item in_item);
		
		protected virtual void onClick() {	/* default processing */ }
		
		protected virtual void exit() { /* default processing */ }


		
		private void Awake() {
			if(ui_item_ == null) {
				Debug.LogError("There isn't tk2dUIItem in an object.");
				return;
			}
			ui_item_.OnClick += OnRelease;
			ui_item_.OnDown += OnDown;
		}
		
		private void OnRelease() {
			if(Vector3.Distance(old_position_, transform.position) < 5.0f) {
				onClick();
			}
		}
		
		private void OnDown() {
			old_position_ = transform.position;
		}
		
		private void OnDestroy() {
			exit ();
			// exit runs before this check, so subclasses get it even when no tk2dUIItem was
			// assigned.
			if(ui_item_ == null) {
				Debug.LogError("There isn't tk2dUIItem in an object.");
				return;
			}
			ui_item_.OnClick -= OnRelease;
			ui_item_.OnDown -= OnDown;
		}
	}
}
