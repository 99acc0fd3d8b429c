// Stand-in for the Unity engine (UnityEngine): TouchScreenKeyboard. Nothing is typed unless the host or a
// test calls TouchScreenKeyboard.Type(text) (done) or Cancel() on the open keyboard.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

public class TouchScreenKeyboard
{
	public static TouchScreenKeyboard current { get; private set; }
	public static bool hideInput;
	/// <summary>
	/// This is always true here, while in Unity it is true only on platforms with an on-screen
	/// keyboard, such as iOS and Android.
	/// </summary>
	public static bool isSupported { get { return true; } }
	public string text;
	public bool active;
	public bool done { get; private set; }
	public bool wasCanceled { get; private set; }
	public TouchScreenKeyboardType type { get; private set; }

	public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
	{
		return current = new TouchScreenKeyboard { text = text ?? "", type = keyboardType, active = true };
	}
	public static void Type(string text) { if (current == null) return; current.text = text; current.done = true; current.active = false; }
	public static void Cancel() { if (current == null) return; current.wasCanceled = true; current.done = true; current.active = false; }
}
}
