// Stand-in for 2D Toolkit (tk2d) cameras: written from the callers in src/, not the real library.
// Plain settings; nothing is rendered. The native resolution defaults to the 640 x 1136 portrait
// screen that src/ lays its full-screen colliders out for; a host may set it. A tk2dCamera comes with
// the Camera that it drives, as in the library.
using System;
using UnityEngine;

public class tk2dCameraSettings
{
	public enum ProjectionType { Orthographic, Perspective }
	public ProjectionType projection = ProjectionType.Orthographic;
	public Rect rect = new Rect(0f, 0f, 1f, 1f);
}

[RequireComponent(typeof(Camera))]
public class tk2dCamera : MonoBehaviour
{
	public int nativeResolutionWidth = 640, nativeResolutionHeight = 1136;
	public float ZoomFactor = 1f;
	public Vector4 viewportRegion;
	public bool viewportClippingEnabled;
	public tk2dCamera InheritConfig;
	[SerializeField] tk2dCameraSettings cameraSettings = new tk2dCameraSettings();

	public tk2dCameraSettings CameraSettings { get { return cameraSettings; } }
	public Vector2 NativeResolution { get { return new Vector2(nativeResolutionWidth, nativeResolutionHeight); } }

	/// <summary>The native screen in world units, from the camera's origin at its bottom left.</summary>
	public Rect NativeScreenExtents { get { return new Rect(0f, 0f, nativeResolutionWidth / ZoomFactor, nativeResolutionHeight / ZoomFactor); } }
}
