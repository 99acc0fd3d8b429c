/*
 * Makes this object follow a touch on a tk2dUIItem. Pressing the item records the start position
 * and the offset between the object and the touch, then subscribes to the UI manager's per-input
 * update. Each update places the object at the touch position plus that offset, optionally locking
 * axes and clamping to limits. Release or Exit unsubscribes and raises on_end_dragging, with
 * is_dragging_ making sure this happens only once per drag.
 */
using System;
using UnityEngine;

/// <summary>
/// ドラッグ機能を付与するクラス
/// </summary>
public class UIDraggable : MonoBehaviour
{
	// [Event]
	public event Action on_start_dragging;
	public event Action on_end_dragging;


	// [Property]
	public bool x_axis_fixed {
		get { return this.x_axis_fixed_; }
		set { this.x_axis_fixed_ = value; }
	}

	public bool y_axis_fixed {
		get { return this.y_axis_fixed_; }
		set { this.y_axis_fixed_ = value; }
	}

	public bool position_limit {
		get { return this.position_limit_; }
		set { this.position_limit_ = value; }
	}

	public bool limited_by_local_position {
		get { return this.limited_by_local_position_; }
		set { this.limited_by_local_position_ = value; }
	}

	public Vector2 minimum_limit_position {
		get { return this.minimum_limit_position_; }
		set { this.minimum_limit_position_ = value; }
	}

	public Vector2 maximum_limit_position {
		get { return this.maximum_limit_position_; }
		set { this.maximum_limit_position_ = value; }
	}



	// -------- ドラッグ終了宣言 -------- //
	public void Exit() {
		// Lets other code end a drag early; it does nothing when no drag is in progress.
		this.EndTouch();
	}


	// -------- ドラッグ関次用 -------- //
	private void OnEnable() {
		if ( this.ui_item_ != null ) {
			this.ui_item_.OnDown += this.OnUIDown;
			this.ui_item_.OnRelease += this.OnUIRelease;
		}
	}


	// -------- ドラッグ関次用 -------- //
	private void OnDisable() {
		// Disabling clears the drag flag without raising on_end_dragging, and detaches from the
		// manager only when Instance__NoCreate reports that one exists.
		this.is_dragging_ = false;

		if ( this.ui_item_ != null ) {
			this.ui_item_.OnDown -= this.OnUIDown;
			this.ui_item_.OnRelease -= this.OnUIRelease;
		}

		if ( tk2dUIManager.Instance__NoCreate != null ) {
			tk2dUIManager.Instance.OnInputUpdate -= this.OnUIManagerInputUpdate;
		}
	}


	/// <summary>
	/// Raises the user interface down event.
	/// </summary>
	private void OnUIDown() {
		this.StartTouch();
	}


	/// <summary>
	/// Raises the user interface release event.
	/// </summary>
	private void OnUIRelease() {
		this.EndTouch();
	}


	/// <summary>
	/// Raises the user interface manager input update event.
	/// </summary>
	private void OnUIManagerInputUpdate() {
		// Adding the offset keeps the grabbed point under the finger instead of snapping the
		// object's origin to the touch.
		Vector3 world_position = UIHelper.CalculateUITouchWorldPosition(this.ui_item_) + this.position_offset_;
		var is_local = false;

		// Locked axes keep the start value, and z always keeps the start depth, so dragging never
		// moves the object in depth.
		if ( this.x_axis_fixed_ ) {
			world_position.x = this.start_position_.x;
		}
		if ( this.y_axis_fixed_ ) {
			world_position.y = this.start_position_.y;
		}
		world_position.z = this.start_position_.z;

		if ( this.position_limit_ ) {
			// With local limits and a parent, the position is converted into the parent's space so
			// the limits are parent-local; with no parent, the limits are compared in world space.
			if ( this.limited_by_local_position_ && this.transform.parent != null ) {
				world_position = this.transform.parent.InverseTransformPoint( world_position );
				is_local = true;
			}

			// Locked axes are not clamped, so a start value outside the limits stays where it is.
			if ( !this.x_axis_fixed_ ) {
				world_position.x = Mathf.Clamp( world_position.x, this.minimum_limit_position_.x, this.maximum_limit_position_.x );
			}
			if ( !this.y_axis_fixed_ ) {
				world_position.y = Mathf.Clamp( world_position.y, this.minimum_limit_position_.y, this.maximum_limit_position_.y );
			}
		}

		// The position is written back in whichever space it ended up in, matching the conversion
		// above.
		if ( !is_local ) {
			this.transform.position = world_position;
		}
		else {
			this.transform.localPosition = world_position;
		}
	}


	/// <summary>
	/// タッチ開始処理
	/// </summary>
	private void StartTouch() {
		this.is_dragging_ = true;

		// Example: object at (5, 0, 0) and touch at (3, 1, 0) give an offset of (2, -1, 0); when
		// the touch moves to (4, 1, 0) the object goes to (6, 0, 0).
		this.start_position_ = this.transform.position;
		this.position_offset_ = this.start_position_ - UIHelper.CalculateUITouchWorldPosition( this.ui_item_ );

		tk2dUIManager.Instance.OnInputUpdate += this.OnUIManagerInputUpdate;

		if ( this.on_start_dragging != null ) {
			this.on_start_dragging();
		}
	}


	/// <summary>
	/// タッチ終了処理
	/// </summary>
	private void EndTouch() {
		// The guard prevents a second unsubscribe and a duplicate on_end_dragging when Exit and
		// release both arrive.
		if ( this.is_dragging_ ) {
			this.is_dragging_ = false;
			tk2dUIManager.Instance.OnInputUpdate -= this.OnUIManagerInputUpdate;

			if ( this.on_end_dragging != null ) {
				this.on_end_dragging();
			}
		}
	}


	// -------- Object-valuable -------- //
	private bool is_dragging_;

	private Vector3 start_position_ = Vector3.zero;
	private Vector3 position_offset_ = Vector3.zero;

	[SerializeField]
	private tk2dUIItem ui_item_;

	[SerializeField]
	private bool x_axis_fixed_;

	[SerializeField]
	private bool y_axis_fixed_;

	[SerializeField]
	private bool position_limit_;

	[SerializeField]
	private bool limited_by_local_position_;

	[SerializeField]
	private Vector2 minimum_limit_position_ = Vector2.zero;

	[SerializeField]
	private Vector2 maximum_limit_position_ = Vector2.zero;
}
