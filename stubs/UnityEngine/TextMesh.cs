// Stand-in for the Unity engine (UnityEngine): TextMesh, a state holder for 3D text (nothing is drawn). Its
// renderer's bounds come from a plain measure of the text: one line is characterSize * fontSize / 10 high
// (times lineSpacing), a full-width character as wide as a line is high and any other character half that,
// placed by the anchor and scaled by the transform. As in the engine, it comes with its MeshRenderer.
using System;
using System.Text.RegularExpressions;

namespace UnityEngine
{
public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

[RequireComponent(typeof(MeshRenderer))]
public class TextMesh : Component
{
	public string text { get; set; } = "";
	public Color color { get; set; } = Color.white;
	public TextAlignment alignment { get; set; }
	public TextAnchor anchor { get; set; } = TextAnchor.UpperLeft;
	public float characterSize { get; set; } = 1f;
	public int fontSize { get; set; }
	public float lineSpacing { get; set; } = 1f;
	public bool richText { get; set; } = true;

	// The measured box in the object's own space.
	internal Bounds LocalBounds()
	{
		string s = text ?? "";
		if (richText) s = Regex.Replace(s, "</?(b|i|size|color|material|quad)(=[^>]*)?>", "");
		float em = characterSize * (fontSize > 0 ? fontSize : 16) / 10f, w = 0f;
		string[] lines = s.Split('\n');
		foreach (string line in lines) {
			float lw = 0f;
			foreach (char c in line) if (c >= ' ') lw += Wide(c) ? em : em * 0.5f;
			w = Math.Max(w, lw);
		}
		float h = s.Length == 0 ? 0f : em * (1f + (lines.Length - 1) * lineSpacing);
		int a = (int)anchor;
		float x0 = -w * (a % 3) / 2f, y1 = h * (a / 3) / 2f;
		return new Bounds(new Vector3(x0 + w / 2f, y1 - h / 2f, 0f), new Vector3(w, h, 0f));
	}
	static bool Wide(char c)
	{
		return (c >= '\u1100' && c <= '\u115F') || (c >= '\u2E80' && c <= '\uA4CF') || (c >= '\uAC00' && c <= '\uD7A3')
			|| (c >= '\uF900' && c <= '\uFAFF') || (c >= '\uFE30' && c <= '\uFE4F') || (c >= '\uFF00' && c <= '\uFF60') || (c >= '\uFFE0' && c <= '\uFFE6');
	}
}
}
