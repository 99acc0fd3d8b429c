/*
 * Detects flicks on a tk2dUIItem. While the item is pressed, each input update measures touch
 * movement and builds a running vector of the latest fast movement in a steady direction. On
 * release, on_flick is raised with that vector if it is long enough and points the same way as the
 * overall drag.
 */
using System;
using UnityEngine;

/// <summary>
/// フリック機能を付与するクラス
/// </summary>
public class UIFlick : MonoBehaviour
{
	// [Event]
	public event Action<Vector3> on_flick;


	// [Life-Cycle]
	/// <summary>
	/// 開始時のイベントハンドラを付与
	/// </summary>
	private void OnEnable() {
		if ( this.ui_item_ != null ) {
			this.ui_item_.OnDown += this.OnUIDown;
			this.ui_item_.OnRelease += this.OnUIRelease;
		}
	}


	/// <summary>
	/// 終了時のイベントハンドラを外す
	/// </summary>
	private void OnDisable() {
		this.is_touching_ = false;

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
		Vector3 current_position = UIHelper.CalculateUITouchWorldPosition( this.ui_item_ );
		Vector3 move_vector = current_position - this.last_position_;
		float elapsed_time = Time.deltaTime;

		this.last_position_ = current_position;

		// The per-frame distance threshold is the speed multiplied by frame time, compared in
		// squares to avoid a square root. Example: 160 at 1/60 s gives about 2.67 units. A slower
		// frame resets move_time_, so pausing before release cancels the flick.
		float dt = this.speed_threshold_ * elapsed_time;
		if ( move_vector.sqrMagnitude < dt * dt ) {
			this.move_time_ = 0f;
		}
		else if ( this.move_time_ <= 0f || Vector3.Dot( move_vector, this.move_vector_ ) <= 0f ) {
			this.move_vector_ = move_vector;
			this.move_time_ = elapsed_time;
		}
		else {
			this.move_vector_ += move_vector;
			this.move_time_ += elapsed_time;
		}
	}


	/// <summary>
	/// タッチ情報をリセット＆記録開始
	/// </summary>
	private void StartTouch() {
		this.is_touching_ = true;

		this.first_position_ = UIHelper.CalculateUITouchWorldPosition( this.ui_item_ );
		this.last_position_ = this.first_position_;
		this.move_vector_ = Vector3.zero;
		this.move_time_ = 0f;

		tk2dUIManager.Instance.OnInputUpdate += this.OnUIManagerInputUpdate;
	}


	/// <summary>
	/// タッチ情報のリセット＆記録停止
	/// </summary>
	private void EndTouch() {
		if ( this.is_touching_ ) {
			this.is_touching_ = false;
			tk2dUIManager.Instance.OnInputUpdate -= this.OnUIManagerInputUpdate;

			// A flick needs three things: a stroke still running at release, a stroke direction
			// that agrees with the net movement since the first touch, and a stroke length of at
			// least minimum_distance_ (60 means squared length 3600).
			if ( this.move_time_ > 0f ) {
				Vector3 diff = this.last_position_ - this.first_position_;
				if ( Vector3.Dot( this.move_vector_, diff ) > 0f ) {
					if ( this.move_vector_.sqrMagnitude >= this.minimum_distance_ * this.minimum_distance_ ) {
						if ( this.on_flick != null ) {
							this.on_flick( this.move_vector_ );
						}
					}
				}
			}
		}
	}


	// -------- Object-valuable -------- //
	private bool is_touching_;

	private float move_time_;
	private Vector3 first_position_ = Vector3.zero;
	private Vector3 last_position_ = Vector3.zero;
	private Vector3 move_vector_ = Vector3.zero;

	[SerializeField]
	private tk2dUIItem ui_item_;

	/// <summary>
	/// Speed in world units per second; below it a frame counts as stationary.
	/// </summary>
	[SerializeField]
	private float speed_threshold_ = 160f;

	/// <summary>
	/// Minimum flick vector length in world units.
	/// </summary>
	[SerializeField]
	private float minimum_distance_ = 60f;
}
