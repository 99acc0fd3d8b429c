// Stand-in for the Unity engine (UnityEngine): Input. Nothing is pressed or touched unless the host or a
// test says so: SetKey(key, down), SetMouseButton(button, down), mousePosition, SetAxis, SetButton,
// AddTouch/ClearTouches. The "Down"/"Up" answers hold for the frame in which the state changed.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
public struct Touch
{
	public int fingerId { get; set; }
	public Vector2 position { get; set; }
	public Vector2 deltaPosition { get; set; }
	public float deltaTime { get; set; }
	public int tapCount { get; set; }
	public TouchPhase phase { get; set; }
}

public static class Input
{
	static readonly HashSet<string> held_ = new HashSet<string>(), down_ = new HashSet<string>(), up_ = new HashSet<string>();
	static readonly Dictionary<string, float> axes_ = new Dictionary<string, float>();
	static readonly List<Touch> touches_ = new List<Touch>();
	public static Vector3 mousePosition;
	public static bool multiTouchEnabled = true;
	public static bool anyKey { get { return held_.Count > 0; } }
	public static bool anyKeyDown { get { return down_.Count > 0; } }
	public static int touchCount { get { return touches_.Count; } }
	public static Touch[] touches { get { return touches_.ToArray(); } }
	public static Touch GetTouch(int index) { return touches_[index]; }

	static void Set(string id, bool down)
	{
		if (down == held_.Contains(id)) return;
		if (down) { held_.Add(id); down_.Add(id); } else { held_.Remove(id); up_.Add(id); }
	}
	public static void SetKey(KeyCode key, bool down) { Set("k" + key, down); }
	public static void SetMouseButton(int button, bool down) { Set("m" + button, down); }
	public static void SetButton(string name, bool down) { Set("b" + name, down); }
	public static void SetAxis(string name, float value) { axes_[name] = value; }
	public static void AddTouch(Touch t) { touches_.Add(t); }
	public static void ClearTouches() { touches_.Clear(); }
	internal static void EndFrame() { down_.Clear(); up_.Clear(); }

	/// <summary>
	/// An unknown key name is not rejected here: it falls back to "k" plus the name and reads as
	/// never pressed, whereas Unity throws an ArgumentException.
	/// </summary>
	static string Key(string name)
	{
		KeyCode k;
		return Enum.TryParse(name.Replace(" ", ""), true, out k) ? "k" + k : "k" + name;
	}
	public static bool GetKey(KeyCode key) { return held_.Contains("k" + key); }
	public static bool GetKey(string name) { return held_.Contains(Key(name)); }
	public static bool GetKeyDown(KeyCode key) { return down_.Contains("k" + key); }
	public static bool GetKeyDown(string name) { return down_.Contains(Key(name)); }
	public static bool GetKeyUp(KeyCode key) { return up_.Contains("k" + key); }
	public static bool GetKeyUp(string name) { return up_.Contains(Key(name)); }
	public static bool GetMouseButton(int button) { return held_.Contains("m" + button); }
	public static bool GetMouseButtonDown(int button) { return down_.Contains("m" + button); }
	public static bool GetMouseButtonUp(int button) { return up_.Contains("m" + button); }
	public static bool GetButton(string name) { return held_.Contains("b" + name); }
	public static bool GetButtonDown(string name) { return down_.Contains("b" + name); }
	public static bool GetButtonUp(string name) { return up_.Contains("b" + name); }
	/// <summary>
	/// Returns the value last given to SetAxis at once, with none of Unity's smoothing.
	/// </summary>
	public static float GetAxis(string name) { float v; return axes_.TryGetValue(name, out v) ? v : 0f; }
	/// <summary>
	/// Only -1, 0 or 1 here, so SetAxis(name, 0.4f) reads 1; Unity's raw axis keeps an analogue
	/// value such as 0.4.
	/// </summary>
	public static float GetAxisRaw(string name) { return Math.Sign(GetAxis(name)); }
}
}
