// Stand-in for the Unity engine (UnityEngine): TextAsset, the bytes of a text or binary file (text is
// them read as UTF-8).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
public class TextAsset : Object
{
	byte[] bytes_ = new byte[0];
	public TextAsset() { }
	public TextAsset(string text) { bytes_ = Encoding.UTF8.GetBytes(text ?? ""); }
	public TextAsset(byte[] bytes) { bytes_ = bytes ?? new byte[0]; }
	public byte[] bytes { get { return bytes_; } }
	public string text { get { return new UTF8Encoding(false).GetString(bytes_).TrimStart('\uFEFF'); } }
	public override string ToString() { return text; }
}
}
