// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI (GUI, GUILayout, GUIStyle, GUIContent).
// Nothing is drawn. A button answers true only when the host or a test has called GUI.Press(text) for a
// button with that text (once, during the next OnGUI pass); GUI.shown lists the texts of the buttons and
// labels shown in the last frame.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public class GUIStyleState { public Color textColor; public Texture2D background; }
public class GUIStyle
{
	public GUIStyle() { }
	public GUIStyle(GUIStyle other) { if (other != null) { fontSize = other.fontSize; wordWrap = other.wordWrap; normal.textColor = other.normal.textColor; } }
	public int fontSize;
	public bool wordWrap;
	public GUIStyleState normal = new GUIStyleState();
	public static GUIStyle none { get { return new GUIStyle(); } }
}
public class GUIContent
{
	public string text = "";
	public Texture image;
	public string tooltip = "";
	public GUIContent() { }
	public GUIContent(string text) { this.text = text; }
	public static GUIContent none { get { return new GUIContent(); } }
}
public sealed class GUILayoutOption { }
public static class GUIUtility
{
	// The system clipboard: kept here, nothing leaves the process.
	public static string systemCopyBuffer { get; set; } = "";
}

public static class GUI
{
	static readonly List<string> presses_ = new List<string>();
	static List<string> drawing_ = new List<string>();
	public static List<string> shown { get; private set; } = new List<string>();
	public static Color color, backgroundColor, contentColor;
	public static bool enabled = true;
	public static int depth;

	public static void Press(string text) { presses_.Add(text); }
	internal static void EndFrame() { shown = drawing_; drawing_ = new List<string>(); }
	internal static bool Pressed(string text)
	{
		drawing_.Add(text);
		if (!enabled || !presses_.Contains(text)) return false;
		presses_.Remove(text);
		return true;
	}

	public static void Label(Rect position, string text) { drawing_.Add(text); }
	public static void Label(Rect position, string text, GUIStyle style) { drawing_.Add(text); }
	public static void Label(Rect position, GUIContent content) { drawing_.Add(content?.text); }
	public static void Box(Rect position, string text) { drawing_.Add(text); }
	public static bool Button(Rect position, string text) { return Pressed(text); }
	public static bool Button(Rect position, string text, GUIStyle style) { return Pressed(text); }
	public static bool Button(Rect position, GUIContent content) { return Pressed(content?.text); }
	public static string TextField(Rect position, string text) { return text; }
	public static bool Toggle(Rect position, bool value, string text) { return Pressed(text) ? !value : value; }
}

public static class GUILayout
{
	public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(default(Rect), text); }
	public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Pressed(text); }
	public static string TextField(string text, params GUILayoutOption[] options) { return text; }
	public static void BeginVertical(params GUILayoutOption[] options) { }
	public static void EndVertical() { }
	public static void BeginHorizontal(params GUILayoutOption[] options) { }
	public static void EndHorizontal() { }
	public static GUILayoutOption Width(float w) { return new GUILayoutOption(); }
	public static GUILayoutOption Height(float h) { return new GUILayoutOption(); }
}
}
