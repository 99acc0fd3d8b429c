// Stand-in for the Unity engine (UnityEngine): Screen, its size from the settings UNITY_SCREEN_WIDTH and
// UNITY_SCREEN_HEIGHT (default 640 x 1136) and UNITY_SCREEN_DPI (default 326); nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }

public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

public static class Screen
{
	static int Setting(string name, int def) { int v; return int.TryParse(Environment.GetEnvironmentVariable(name), out v) ? v : def; }
	static int width_ = Setting("UNITY_SCREEN_WIDTH", 640), height_ = Setting("UNITY_SCREEN_HEIGHT", 1136);
	public static int width { get { return width_; } }
	public static int height { get { return height_; } }
	public static float dpi { get { return Setting("UNITY_SCREEN_DPI", 326); } }
	public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	public static bool fullScreen = true;
	public static int sleepTimeout = SleepTimeout.SystemSetting;
	public static bool autorotateToPortrait = true, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
	/// <summary>
	/// Here the new width and height apply at once, while in Unity a resolution change takes effect
	/// only after the current frame ends.
	/// </summary>
	public static void SetResolution(int width, int height, bool fullscreen) { width_ = width; height_ = height; fullScreen = fullscreen; }
}
}
