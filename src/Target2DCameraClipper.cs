/*
 * Creates a second camera that copies a chosen tk2dCamera's configuration, renders one layer only,
 * and limits its viewport to a rectangle placed around this object, so content on that layer shows
 * only inside that rectangle. Start calls Initialize, which builds the clone once through
 * Clone2DCamera and caches the transforms. UpdateCameraSetting recomputes the rectangle whenever
 * Update sees that this object or the target camera has moved, and also when the component is
 * enabled. OnDestroy calls Uninitialize, which destroys the clone. The layer and depth setters
 * store their value and apply it to the clone only if it exists, so they can be set before
 * initialization.
 */
#region Using

using UnityEngine;

using System;
using System.Reflection;

#endregion

//--------------------------------------------------------------------------------------------------------------------//

/// <summary>
/// ターゲットとする 2D カメラをクリッピングする為のクラス
/// </summary>
public class Target2DCameraClipper : MonoBehaviour
{
	// -------- メソッド -------- //

	// ---- プロパティ ---- //
	public int layer {
		get { return this.layer_; }
		set { SetLayer( value ); }
	}
	public int depth {
		get { return this.depth_; }
		set { SetDepth( value ); }
	}
	public Vector2 center {
		get { return this.center_; }
		set {
			this.center_ = value;
		}
	}
	public Vector2 size {
		get { return this.size_; }
		set {
			this.size_ = value;
		}
	}

	// ---- メソッド ---- //
	/// <summary>
	/// Initializes the object.
	/// </summary>
	public void Initialize() {
		// this_transform_ also serves as the initialized flag: UpdateCameraSetting and Update
		// return early while it is null, and Uninitialize resets it so Initialize can run again.
		if ( this.this_transform_ == null ) {
			if ( this.target_2d_camera_ != null ) {
				this.this_transform_ = this.transform;

				this.Clone2DCamera();
				// Clone2DCamera leaves the clone inactive, so a disabled component stays hidden
				// here until OnEnable calls UpdateCameraSetting.
				if ( this.enabled && this.gameObject.activeInHierarchy ) {
					this.UpdateCameraSetting();
				}
			}
			else {
				Debug.LogError( "Don't set target camera." );
			}
		}
	}


	/// <summary>
	/// Uninitializes the object.
	/// </summary>
	public void Uninitialize() {
		this.this_transform_ = null;

		if ( this.cloned_camera_object_ != null ) {
			UnityEngine.Object.DestroyImmediate( this.cloned_camera_object_ );
			this.cloned_camera_object_ = null;
		}
	}


	/// <summary>
	/// カメラの設定を更新をかける
	/// </summary>
	public void UpdateCameraSetting() {
		if ( this.this_transform_ == null ) return;

		// 自分の位置を求める
		Vector3 own_position = this.this_transform_.position;

		// クリッピング範囲を作る
		Rect clipping;
		clipping = new Rect();
		// Example: with this object at (100, 50), center_ (10, 0) and size_ (40, 20), x = 100 + 10
		// - 20 = 90 and y = 50 + 0 - 10 = 40, giving a 40 by 20 rectangle centred on (110, 50).
		clipping.x = own_position.x + this.center_.x - this.size_.x * 0.5f;
		clipping.y = own_position.y + this.center_.y - this.size_.y * 0.5f;
		clipping.width = this.size_.x;
		clipping.height = this.size_.y;

		// 2D カメラの位置を求める
		Vector3 camera_2d_position = this.target_camera_transform_.position;
		// The clone is moved onto the target camera every time, so both cameras frame the same
		// area and viewportRegion offsets line up.
		this.clone_camera_transfrom_.position = camera_2d_position;

		// 2D カメラの範囲取得
		Rect camera_2d_rect = this.target_2d_camera_.NativeScreenExtents;
		// The target's extents are shifted by its position so that the camera area and the
		// clipping rectangle are compared in the same coordinates.
		camera_2d_rect.x += camera_2d_position.x;
		camera_2d_rect.y += camera_2d_position.y;

		// クリッピング範囲を確定させておく
		if ( clipping.xMin < camera_2d_rect.xMin ) clipping.xMin = camera_2d_rect.xMin;
		if ( clipping.xMax > camera_2d_rect.xMax ) clipping.xMax = camera_2d_rect.xMax;
		if ( clipping.yMin < camera_2d_rect.yMin ) clipping.yMin = camera_2d_rect.yMin;
		if ( clipping.yMax > camera_2d_rect.yMax ) clipping.yMax = camera_2d_rect.yMax;

		// A result under one unit on either axis, including a negative size when the rectangles do
		// not overlap, hides the clone instead of giving it an empty viewport; otherwise the
		// viewport is placed relative to the camera area's lower-left corner.
		if ( clipping.width >= 1 && clipping.height >= 1 ) {
			// クリッピング範囲より大きいのでActiveをつける
			this.cloned_camera_object_.SetActive( true );

			// 位置を求める
			this.cloned_2d_camera_.viewportRegion = new Vector4(
				clipping.xMin - camera_2d_rect.xMin, clipping.yMin - camera_2d_rect.yMin, clipping.width, clipping.height
			);
		}
		else {
			// クリッピング範囲より小さいのでActiveを外す
			this.cloned_camera_object_.SetActive( false );
		}
	}


	// [Set & Get]
	/// <summary>
	/// レイヤーを設定する
	/// </summary>
	/// <param name="layer">レイヤー.</param>
	private void SetLayer( int layer ) {
		// 違うのなら実行
		if ( this.layer_ != layer ) {
			// 未生成時用に置いておく
			this.layer_ = layer;

			if ( this.cloned_camera_ != null ) {
				// cullingMask is a bit mask and layer_ is a layer index, so layer 8 becomes 1 << 8
				// = 256 and only that single layer is drawn.
				this.cloned_camera_.cullingMask = 1 << this.layer_;
			}
		}
	}

	/// <summary>
	/// 深度値を設定する
	/// </summary>
	/// <param name="depth">深度値.</param>
	private void SetDepth( int depth ) {
		// 違うのなら実行
		if ( this.depth_ != depth ) {
			// 未生成時用に置いておく
			this.depth_ = depth;

			if ( this.cloned_camera_ != null ) {
				this.cloned_camera_.depth = this.depth_;
			}
		}
	}



	/// <summary>
	/// [Life Cycle]
	/// </summary>
	private void Start() {
		this.Initialize();
	}


	/// <summary>
	/// [Life Cycle]
	/// </summary>
	private void Update() {
		// Update reads and then clears hasChanged on both transforms, so only movement since the
		// last check triggers UpdateCameraSetting.
		if ( this.this_transform_ == null ) return;

		// 自分か 2D カメラが動いたら更新する
		if ( this.this_transform_.hasChanged || this.target_camera_transform_.hasChanged ) {
			this.this_transform_.hasChanged = false;
			this.target_camera_transform_.hasChanged = false;

			this.UpdateCameraSetting();
		}
	}


	/// <summary>
	/// [Life Cycle]
	/// </summary>
	private void OnDestroy() {
		this.Uninitialize();
	}


	/// <summary>
	/// [Life Cycle]
	/// </summary>
	private void OnEnable() {
		// On first activation OnEnable runs before Start, so this call returns early; later
		// re-enables reposition and reactivate the clone.
		this.UpdateCameraSetting();
	}


	/// <summary>
	/// [Life Cycle]
	/// </summary>
	private void OnDisable() {
		// The clone is hidden while this component is disabled; OnEnable's UpdateCameraSetting
		// decides whether to show it again.
		if ( this.cloned_camera_object_ != null ) {
			this.cloned_camera_object_.SetActive( false );
		}
	}




	/// <summary>
	/// カメラをクローンする
	/// </summary>
	private void Clone2DCamera() {
		if ( this.cloned_camera_object_ == null ) {
			// The clone is created only once, as a separate root object that is not parented to
			// this one, so it must be destroyed explicitly in Uninitialize.
			this.cloned_camera_object_ = new GameObject( "Cloned2DCamera" );

			this.cloned_camera_ = this.cloned_camera_object_.AddComponent<Camera>();
			this.cloned_camera_.orthographic = true;

			this.cloned_2d_camera_ = this.cloned_camera_object_.AddComponent<tk2dCamera>();
			// The clone takes its settings from the target camera, and viewport clipping is turned
			// on so that the viewportRegion set in UpdateCameraSetting takes effect.
			this.cloned_2d_camera_.InheritConfig = this.target_2d_camera_;
			this.cloned_2d_camera_.viewportClippingEnabled = true;

			// Clearing only depth keeps what earlier cameras drew, so the clipped layer is drawn
			// over it when depth_ is higher than theirs.
			this.cloned_camera_.clearFlags = CameraClearFlags.Depth;
			this.cloned_camera_.cullingMask = 1 << this.layer_;
			this.cloned_camera_.depth = this.depth_;


			// 2D カメラの情報を取得
			this.target_camera_transform_ = this.target_2d_camera_.transform;

			// クローンカメラの情報を取得
			this.clone_camera_transfrom_ = this.cloned_camera_object_.transform;

			// カメラをセットする
			this.clone_camera_transfrom_.position = this.target_camera_transform_.position;


			// The clone starts hidden; only UpdateCameraSetting activates it, and only once the
			// clipping rectangle has some size.
			this.cloned_camera_object_.SetActive( false );

			// エフェクトの入力イベントを入れておく
			tk2dUICamera effect_2dui_camera = this.cloned_camera_object_.AddComponent<tk2dUICamera>();
			// A tk2dUICamera on the clone lets UI items on the clipped layer receive input,
			// raycasting with the same single-layer mask the clone renders.
			effect_2dui_camera.AssignRaycastLayerMask( this.cloned_camera_.cullingMask );

			// 物理判定タイプで入力を受け取る
			FieldInfo field_info = typeof( tk2dUICamera ).GetField( "raycastType", BindingFlags.NonPublic | BindingFlags.Instance );
			// raycastType is non-public, so it is set through reflection; if GetField finds no
			// field of that name it returns null and SetValue then throws.
			field_info.SetValue( effect_2dui_camera, tk2dUICamera.tk2dRaycastType.Physics2D );
		}
	}




	// -------- テスト -------- //
	// 範囲を見やすいように書いておく
	private void OnDrawGizmosSelected()  {
		// The gizmo draws the same unclipped rectangle that UpdateCameraSetting starts from; it
		// reads transform directly, so it works in the editor before Initialize runs.
		Gizmos.color = Color.blue;

		Vector3 own_position = this.transform.position;

		float xmin = own_position.x + this.center_.x - this.size_.x * 0.5f;
		float ymin = own_position.y + this.center_.y - this.size_.y * 0.5f;
		float xmax = xmin + this.size_.x;
		float ymax = ymin + this.size_.y;

		Vector3 v0 = new Vector3( xmin, ymin );
		Vector3 v1 = new Vector3( xmax, ymin );
		Vector3 v2 = new Vector3( xmin, ymax );
		Vector3 v3 = new Vector3( xmax, ymax );

		Gizmos.DrawLine( v0, v1 );
		Gizmos.DrawLine( v0, v2 );
		Gizmos.DrawLine( v1, v3 );
		Gizmos.DrawLine( v2, v3 );
	}

	// -------- 変数 -------- //

	// ---- クラス内 ---- //
	private Transform this_transform_;
	/// <summary>
	/// Cached in Clone2DCamera; UpdateCameraSetting and Update use it without a null check and rely
	/// on the this_transform_ guard.
	/// </summary>
	private Transform target_camera_transform_;
	private Transform clone_camera_transfrom_;
	private GameObject cloned_camera_object_;
	private Camera cloned_camera_;
	private tk2dCamera cloned_2d_camera_;


	// ---- インスペクタ ---- //
	[SerializeField]
	private tk2dCamera target_2d_camera_;	// クリッピング元の 2D カメラ

	/// <summary>
	/// Layer index, not a mask; the serialized value is applied when the clone is created.
	/// </summary>
	[SerializeField]
	private int layer_;	// レイヤー番号

	/// <summary>
	/// Applied as the clone's Camera.depth, which decides its draw order among cameras.
	/// </summary>
	[SerializeField]
	private int depth_;	// 深度値

	/// <summary>
	/// Offset of the rectangle's centre from this object's position, in world units.
	/// </summary>
	[SerializeField]
	private Vector2 center_ = Vector2.zero;	// クリッピング位置

	/// <summary>
	/// Full width and height of the rectangle; it is halved around the centre in
	/// UpdateCameraSetting.
	/// </summary>
	[SerializeField]
	private Vector2 size_ = Vector2.zero;	// クリッピングサイズ
}
