// Stand-in for the Unity engine (UnityEngine): Camera, a state holder (nothing is drawn). ScreenToWorldPoint,
// WorldToScreenPoint and the viewport conversions follow from the camera's place and rotation, its viewport
// rect on the Screen, and its orthographicSize (or fieldOfView when perspective).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public class Camera : Behaviour
{
	float aspect_ = -1f;
	public bool orthographic { get; set; }
	public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
	public float orthographicSize { get; set; } = 5f;
	public float fieldOfView { get; set; } = 60f;
	public float nearClipPlane { get; set; } = 0.3f;
	public float farClipPlane { get; set; } = 1000f;
	public float depth { get; set; }
	public int cullingMask { get; set; } = -1;
	public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
	public Color backgroundColor { get; set; } = new Color(0.192156866f, 0.3019608f, 0.4745098f, 0.0196078438f);
	public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);
	public Rect pixelRect {
		get { Rect r = rect; return new Rect(r.x * Screen.width, r.y * Screen.height, r.width * Screen.width, r.height * Screen.height); }
		set { rect = new Rect(value.x / Screen.width, value.y / Screen.height, value.width / Screen.width, value.height / Screen.height); }
	}
	public float pixelWidth { get { return pixelRect.width; } }
	public float pixelHeight { get { return pixelRect.height; } }
	public float aspect { get { return aspect_ > 0f ? aspect_ : pixelHeight > 0f ? pixelWidth / pixelHeight : 1f; } set { aspect_ = value; } }
	public void ResetAspect() { aspect_ = -1f; }

	public static Camera main {
		get {
			foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled && c.CompareTag("MainCamera")) return c;
			return null;
		}
	}
	public static Camera[] allCameras {
		get { var l = new List<Camera>(); foreach (Camera c in FindObjectsOfType<Camera>()) if (c.enabled) l.Add(c); return l.ToArray(); }
	}

	// Half the height and width of the view at distance d in front of the camera.
	Vector2 HalfView(float d)
	{
		float h = orthographic ? orthographicSize : d * (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f);
		return new Vector2(h * aspect, h);
	}
	/// <summary>
	/// A Camera with no GameObject sits at the origin here; in Unity every Camera has a Transform.
	/// </summary>
	Vector3 CamPos { get { return transform != null ? transform.position : Vector3.zero; } }
	/// <summary>
	/// Likewise, it faces unrotated when it has no Transform.
	/// </summary>
	Quaternion CamRot { get { return transform != null ? transform.rotation : Quaternion.identity; } }

	public Vector3 ViewportToWorldPoint(Vector3 v)
	{
		Vector2 h = HalfView(v.z);
		return CamPos + CamRot * new Vector3((2f * v.x - 1f) * h.x, (2f * v.y - 1f) * h.y, v.z);
	}
	public Vector3 WorldToViewportPoint(Vector3 p)
	{
		Vector3 l = Quaternion.Inverse(CamRot) * (p - CamPos);
		Vector2 h = HalfView(l.z);
		return new Vector3(h.x != 0f ? l.x / h.x * 0.5f + 0.5f : 0.5f, h.y != 0f ? l.y / h.y * 0.5f + 0.5f : 0.5f, l.z);
	}
	public Vector3 ScreenToViewportPoint(Vector3 s)
	{
		Rect r = pixelRect;
		return new Vector3(r.width != 0f ? (s.x - r.x) / r.width : 0f, r.height != 0f ? (s.y - r.y) / r.height : 0f, s.z);
	}
	public Vector3 ViewportToScreenPoint(Vector3 v)
	{
		Rect r = pixelRect;
		return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
	}
	public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
	public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
}
}
