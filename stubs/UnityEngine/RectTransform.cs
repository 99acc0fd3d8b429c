// Stand-in for the Unity engine (UnityEngine): RectTransform and Canvas. A RectTransform keeps the engine's
// anchors, pivot, anchoredPosition and sizeDelta; offsetMin/offsetMax and rect follow from them and from the
// parent's rect (the Screen for a RectTransform under no other). Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public class RectTransform : Transform
{
	public enum Axis { Horizontal, Vertical }

	public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
	public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
	public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
	public Vector2 anchoredPosition { get; set; }
	public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

	public Vector2 offsetMin {
		get { return anchoredPosition - Vector2.Scale(sizeDelta, pivot); }
		set {
			Vector2 d = value - offsetMin;
			sizeDelta -= d;
			anchoredPosition += Vector2.Scale(d, Vector2.one - pivot);
		}
	}
	public Vector2 offsetMax {
		get { return anchoredPosition + Vector2.Scale(sizeDelta, Vector2.one - pivot); }
		set {
			Vector2 d = value - offsetMax;
			sizeDelta += d;
			anchoredPosition += Vector2.Scale(d, pivot);
		}
	}
	Vector2 ParentSize {
		get {
			RectTransform p = parent as RectTransform;
			return p != null ? p.rect.size : new Vector2(Screen.width, Screen.height);
		}
	}
	public Rect rect {
		get {
			Vector2 s = Vector2.Scale(ParentSize, anchorMax - anchorMin) + sizeDelta;
			return new Rect(-Vector2.Scale(s, pivot), s);
		}
	}
	public void SetSizeWithCurrentAnchors(Axis axis, float size)
	{
		int i = (int)axis;
		Vector2 d = sizeDelta;
		d[i] = size - ParentSize[i] * (anchorMax[i] - anchorMin[i]);
		sizeDelta = d;
	}
}

public class Canvas : Behaviour { }
}
