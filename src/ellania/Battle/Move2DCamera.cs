/*
 * Smoothly moves and zooms a 2D orthographic camera, driven either through a tk2dCamera's
 * ZoomFactor or through a plain Camera's orthographicSize. Initialize must run first: it registers
 * the component with a ManualUpdater, finds the camera and records the starting view as the
 * default. Each To call stores a start and end pose, and ManualUpdate then interpolates linearly
 * between them over the given time. When a move finishes, its callback gets true. When a newer To
 * replaces it, the callback gets false. WaitCoroutine hooks into the same callback slot so callers
 * can yield until the current move ends.
 */
using System.Collections;
using UnityEngine;

namespace ellania.Battle {
	public class Move2DCamera : ManualUpdateMonoBehaviour {
		public delegate void Callback(bool finish);
		
		//================================================================================
		// 関数
		//================================================================================
		private Vector2 camera_position {
			get {
				return camera_transform_.position;
			}
			set {
				// Only x and y change; the camera's z depth is carried over from its current
				// position.
				camera_transform_.position = new Vector3(value.x, value.y, camera_transform_.position.z);
			}
		}
		private float camera_zoom {
			get {
				return camera_zoom_;
			}
			set {
				camera_zoom_ = value;
				if (tk2d_camera_ != null) {
					tk2d_camera_.ZoomFactor = camera_zoom_;
				} else {
					// The plain-camera zoom is relative to the size captured in Initialize: base
					// size 5 with zoom 2 gives 2.5, which halves the visible height.
					camera_.orthographicSize = orthographic_size_ / camera_zoom_;
				}
			}
		}
		public Vector2 position {
			get { return camera_position; }
		}
		public float zoom {
			get { return camera_zoom_; }
		}
		public bool is_moving {
			// The move is active while a duration is stored; ManualUpdate sets time_ to zero once
			// the destination is reached.
			get { return (time_ > 0.0f); }
		}
		public float elapsed_time {
			get { return timer_; }
		}
		public float move_time {
			get { return time_; }
		}
		public bool position_limit {
			get { return position_limit_; }
			set { position_limit_ = value; }
		}
		private void Set(Vector2 position, float zoom) {
			camera_position = position;
			camera_zoom = zoom;
		}
		private void InvokeCallback(bool finish) {
			if (callback_ != null) {
				// The slot is cleared before the call, so a callback that starts a new move keeps
				// its new callback instead of being wiped afterwards.
				Callback callback = callback_;
				callback_ = null;
				callback(finish);
			}
		}
		private void Error(string message) {
			Debug.LogError(message);
			// Disabling the component leaves camera_transform_ unset, so the camera is never
			// driven.
			enabled = false;
		}
		
		//================================================================================
		// メンバ変数
		//================================================================================
		private Transform camera_transform_ = null;
		private float camera_zoom_ = 0.0f;
		private Vector2 source_position_ = Vector2.zero;
		private Vector2 destination_position_ = Vector2.zero;
		private float source_zoom_ = 0.0f;
		private float destination_zoom_ = 0.0f;
		private float time_ = 0.0f;
		private float timer_ = 0.0f;
		private Callback callback_ = null;
		private Vector2 default_position_ = Vector2.zero;
		private float default_zoom_ = 1.0f;
		/// <summary>
		/// Orthographic size at zoom 1 for a plain Camera; stays zero when a tk2dCamera is used.
		/// </summary>
		private float orthographic_size_ = 0.0f;
		[SerializeField]
		private Camera camera_ = null;
		[SerializeField]
		private tk2dCamera tk2d_camera_ = null;
		[SerializeField]
		private bool position_limit_ = false;
		[SerializeField]
		private Vector2 position_limit_center_ = Vector2.zero;
		[SerializeField]
		private Vector2 position_limit_size_ = Vector2.zero;
		
		//================================================================================
		// MonoBehaviour
		//================================================================================
		public void Initialize(ManualUpdater updater) {
			// A set transform means initialization already succeeded, so repeated calls do
			// nothing.
			if (camera_transform_ != null) {
				return;
			}
			
			updater.RegisterObject(this);
			// A tk2dCamera on the same object is preferred over a plain Camera when neither was
			// assigned in the inspector.
			if (camera_ == null && tk2d_camera_ == null) {
				tk2d_camera_ = GetComponent<tk2dCamera>();
				if (tk2d_camera_ == null) {
					camera_ = GetComponent<Camera>();
				}
				if (camera_ == null && tk2d_camera_ == null) {
					Error("Camera not set.");
					return;
				}
			}
			
			if (tk2d_camera_ != null) {
				if (tk2d_camera_.CameraSettings.projection != tk2dCameraSettings.ProjectionType.Orthographic) {
					Error("tk2dCamera.CameraSetting.projection not Orthographic.");
					return;
				}
				camera_transform_ = tk2d_camera_.transform;
				camera_zoom_ = tk2d_camera_.ZoomFactor;
			} else {
				if (!camera_.isOrthoGraphic) {
					Error("Camera.isOrthoGraphic is false.");
					return;
				}
				camera_transform_ = camera_.transform;
				orthographic_size_ = camera_.orthographicSize;
				camera_zoom_ = 1.0f;
			}
			
			// The pose found at initialization becomes the target of ToDefault and RestoreDefault.
			SetDefault();
		}
		public override void ManualUpdate(float delta_time) {
			if (time_ > 0.0f) {
				timer_ += delta_time;
				if (timer_ < time_) {
					// With time_ 2 and timer_ 0.5, rate is 0.25, so a zoom from 1 to 2 is set to
					// 1.25.
					float rate = timer_ / time_;
					Set(
						Vector2.Lerp(source_position_, destination_position_, rate),
						source_zoom_ + ((destination_zoom_ - source_zoom_) * rate)
					);
				} else {
					Set(destination_position_, destination_zoom_);
					// The timers are reset before the callback runs, so a move started from inside
					// the callback is not cancelled.
					time_ = 0.0f;
					timer_ = 0.0f;
					InvokeCallback(true);
				}
			}
		}
		
		//================================================================================
		// public関数
		//================================================================================
		public void PositionTo(Vector2 position, float time) {
			PositionTo(position, time, null);
		}
		public void PositionTo(Vector2 position, float time, Callback callback) {
			To(position, camera_zoom, time, callback);
		}
		public void ZoomTo(float zoom, float time) {
			ZoomTo(zoom, time, null);
		}
		public void ZoomTo(float zoom, float time, Callback callback) {
			To(camera_position, zoom, time, callback);
		}
		public void To(Vector2 position, float zoom, float time) {
			To(position, zoom, time, null);
		}
		public void To(Vector2 position, float zoom, float time, Callback callback) {
			// Any move still in progress reports false before its state is overwritten.
			InvokeCallback(false);
			// The start is the current pose, so interrupting a move continues from wherever the
			// camera is now.
			source_position_ = camera_position;
			source_zoom_ = camera_zoom;
			destination_position_ = position;
			destination_zoom_ = zoom;
			
			if (position_limit_) {
				Vector2 view_size = CalculateViewSizeByZoom(destination_zoom_);
				// With a limit of 20x10 centred at the origin and a view of 16x9, the half range
				// is (2, 0.5), so a target x of 5 becomes 2. If the view is larger than the limit,
				// the range becomes 0 and the camera is centred on the limit.
				Vector2 half_clamp_size = (position_limit_size_ - view_size) * 0.5f;
				half_clamp_size.x = Mathf.Max(half_clamp_size.x, 0.0f);
				half_clamp_size.y = Mathf.Max(half_clamp_size.y, 0.0f);
				destination_position_.x = Mathf.Clamp(destination_position_.x - position_limit_center_.x, -half_clamp_size.x, half_clamp_size.x)
					+ position_limit_center_.x;
				destination_position_.y = Mathf.Clamp(destination_position_.y - position_limit_center_.y, -half_clamp_size.y, half_clamp_size.y)
					+ position_limit_center_.y;
			}
			
			time_ = time;
			timer_ = 0.0f;
			callback_ = callback;
		}
		public ManualUpdateCoroutine WaitMove() {
			return StartManualUpdateCoroutine(GetWaitMoveEnumerator());
		}
		public IEnumerator GetWaitMoveEnumerator() {
			IEnumerator enumerator = WaitCoroutine(this);
			// One step runs immediately so the wait delegate is attached now rather than on the
			// first update, and the current move's end is not missed.
			enumerator.MoveNext();
			return enumerator;
		}
		public void ToDefault(float time) {
			ToDefault(time, null);
		}
		public void ToDefault(float time, Callback callback) {
			To(default_position_, default_zoom_, time, callback);
		}
		public void RestoreDefault() {
			Set(default_position_, default_zoom_);
		}
		public void SetDefault() {
			default_position_ = camera_position;
			default_zoom_ = camera_zoom;
		}
		public float CalculateZoomByViewSize(Vector2 view_size) {
			float zoom = 0.0f;
			if (tk2d_camera_ != null) {
				// The smaller ratio makes the whole requested area fit. For example, native
				// 1280x720 with a view of 640x480 gives min(2, 1.5) = 1.5.
				zoom = Mathf.Min(
					((float)tk2d_camera_.nativeResolutionWidth / view_size.x),
					((float)tk2d_camera_.nativeResolutionHeight / view_size.y)
				);
			} else {
				// The full view height is twice orthographicSize, hence the factor 2. Size 5 with
				// aspect 16/9 shows about 17.8x10, so a view of (8, 10) gives zoom 1.
				zoom = 2.0f * Mathf.Min(
					((orthographic_size_ * camera_.aspect) / view_size.x),
					(orthographic_size_ / view_size.y)
				);
			}
			return zoom;
		}
		public Vector2 CalculateViewSizeByZoom(float zoom) {
			Vector2 view_size = Vector2.zero;
			if (tk2d_camera_ != null) {
				view_size = new Vector2(
					((float)tk2d_camera_.nativeResolutionWidth / zoom),
					((float)tk2d_camera_.nativeResolutionHeight / zoom)
				);
			} else {
				view_size = new Vector2(
					(2.0f * orthographic_size_ * camera_.aspect / zoom),
					(2.0f * orthographic_size_ / zoom)
				);
			}
			return view_size;
		}
		
		//================================================================================
		// サポート関数
		//================================================================================
		private static IEnumerator WaitCoroutine(Move2DCamera move_2d_camera) {
			// With no move running, the enumerator ends on its first step.
			if (move_2d_camera.time_ > 0) {
				bool callbacked = false;
				Callback callback = delegate(bool finish) {
					callbacked = true;
				};
				// The wait delegate is combined with any existing callback. It fires on completion
				// or on interruption by a new To, and either ends the loop.
				move_2d_camera.callback_ += callback;
				while (!callbacked) {
					yield return null;
				}
			}
		}
		
		private void OnDrawGizmosSelected() {
			if (position_limit_) {
				// Draws the configured limit rectangle at z 0 in green when the object is selected
				// in the editor.
				Rect range_rect = new Rect(
					position_limit_center_.x - (position_limit_size_.x * 0.5f),
					position_limit_center_.y - (position_limit_size_.y * 0.5f),
					position_limit_size_.x, position_limit_size_.y
				);
				Gizmos.color = Color.green;
				Vector3 point_0 = new Vector3(range_rect.xMin, range_rect.yMin);
				Vector3 point_1 = new Vector3(range_rect.xMax, range_rect.yMin);
				Vector3 point_2 = new Vector3(range_rect.xMin, range_rect.yMax);
				Vector3 point_3 = new Vector3(range_rect.xMax, range_rect.yMax);
				Gizmos.DrawLine(point_0, point_1);
				Gizmos.DrawLine(point_0, point_2);
				Gizmos.DrawLine(point_1, point_3);
				Gizmos.DrawLine(point_2, point_3);
			}
		}
	}
}
