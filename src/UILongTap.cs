using System;
using UnityEngine;

/// <summary>
/// 長押し機能を付与するクラス
/// </summary>
public class UILongTap : MonoBehaviour
{
	// [Event]
	public event Action on_long_tap;
	public event Action<UILongTap> on_long_tap_item;
	public event Action on_click;


	// [Property]
	public tk2dUIItem ui_item {
		get { return this.ui_item_; }
	}



	// [Public-Method]
	/// <summary>
	/// クリックイベント無効化
	/// </summary>
	public void DisableClick() {
		this.disable_click_ = true;
	}



	// [Life-Cycle]
	/// <summary>
	/// 初期化
	/// </summary>
	private void Awake() {
		if ( this.ui_item_ == null ) {
			this.ui_item_ = this.GetComponent<tk2dUIItem>();
		}
	}


	/// <summary>
	/// 開始時のイベントハンドラを付与
	/// </summary>
	private void OnEnable() {
		if ( this.ui_item_ != null ) {
			this.ui_item_.OnDown += this.OnUIDown;
			this.ui_item_.OnUp += this.OnUIUp;
			this.ui_item_.OnClick += this.OnUIClick;
		}
	}


	/// <summary>
	/// 終了時のイベントハンドラを外す
	/// </summary>
	private void OnDisable() {
		if ( this.ui_item_ != null ) {
			this.ui_item_.OnDown -= this.OnUIDown;
			this.ui_item_.OnUp -= this.OnUIUp;
			this.ui_item_.OnClick -= this.OnUIClick;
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
	/// Raises the user interface up event.
	/// </summary>
	private void OnUIUp() {
		this.EndTouch();
	}


	/// <summary>
	/// ボタンクリック時
	/// </summary>
	private void OnUIClick() {
		if ( !this.disable_click_ ) {
			if ( this.on_click != null ) {
				this.on_click();
			}
		}
	}


	/// <summary>
	/// Raises the user interface manager input update event.
	/// </summary>
	private void OnUIManagerInputUpdate() {
		this.touching_timer_ += Time.deltaTime;
		// Once the hold time is reached, the click that follows the release is suppressed, and the
		// timer stops by unsubscribing before on_long_tap fires.
		if ( this.touching_timer_ >= this.long_tap_time_ ) {
			// on_long_tap_item is invoked after on_long_tap with this instance.
			this.disable_click_ = true;
			this.EndTouch();

			if ( this.on_long_tap != null ) {
				this.on_long_tap();
			}
			if ( this.on_long_tap_item != null ) {
				this.on_long_tap_item( this );
			}
		}
	}


	/// <summary>
	/// タッチ開始処理
	/// </summary>
	private void StartTouch() {
		this.touching_timer_ = 0f;
		// Each new press re-enables the click, including after DisableClick was called.
		this.disable_click_ = false;
		tk2dUIManager.Instance.OnInputUpdate += this.OnUIManagerInputUpdate;
	}


	/// <summary>
	/// タッチ終了処理
	/// </summary>
	private void EndTouch() {
		tk2dUIManager.Instance.OnInputUpdate -= this.OnUIManagerInputUpdate;
	}


	// -------- Object-valuable -------- //
	private float touching_timer_;	// 経過時間
	private bool disable_click_;	// クリック無効

	[SerializeField]
	private tk2dUIItem ui_item_;

	[SerializeField]
	private float long_tap_time_ = 1.0f;	// 「長押し」と判定する時間
}
