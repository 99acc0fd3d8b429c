/*
 * Reports touch movement on a tk2dUIItem each input update while the item is pressed. A press
 * records the touch position and subscribes to the manager's update, and each update raises
 * on_swipe with the world-space movement since the previous update. Release unsubscribes.
 */
using System;
using UnityEngine;

/// <summary>
/// スワイプ機能を付与するクラス
/// </summary>
public class UISwipe : MonoBehaviour
{
	// [Event]
	public event Action<Vector3> on_swipe;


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
		if ( this.ui_item_ != null ) {
			this.ui_item_.OnDown -= this.OnUIDown;
			this.ui_item_.OnRelease -= this.OnUIRelease;
		}

		// Detaching on disable stops updates when the object is disabled in the middle of a touch.
		if ( tk2dUIManager.Instance__NoCreate != null ) {
			tk2dUIManager.Instance.OnInputUpdate -= this.OnUIManagerInputUpdate;
		}
	}


	/// <summary>
	/// タッチされ始めた時に呼ばれる処理
	/// </summary>
	private void OnUIDown() {
		// Seeding last_position_ here makes the first update report movement since the press, not
		// since some earlier touch.
		this.last_position_ = UIHelper.CalculateUITouchWorldPosition( this.ui_item_ );

		tk2dUIManager.Instance.OnInputUpdate += this.OnUIManagerInputUpdate;
	}


	/// <summary>
	/// タッチが離された時に呼ばれる処理
	/// </summary>
	private void OnUIRelease() {
		tk2dUIManager.Instance.OnInputUpdate -= this.OnUIManagerInputUpdate;
	}


	/// <summary>
	/// タッチされたままの時に呼ばれる処理
	/// タッチしたポジションから移動した差分を取得する
	/// </summary>
	private void OnUIManagerInputUpdate() {
		Vector3 current_position = UIHelper.CalculateUITouchWorldPosition( this.ui_item_ );
		// There is no threshold, so a still touch raises on_swipe with a zero vector every update.
		Vector3 move_vector = current_position - this.last_position_;

		this.last_position_ = current_position;

		if ( this.on_swipe != null ) {
			this.on_swipe( move_vector );
		}
	}


	// [Object-valuable]
	private Vector3 last_position_ = Vector3.zero;

	[SerializeField]
	private tk2dUIItem ui_item_;
}
