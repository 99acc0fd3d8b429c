// Stand-in for the Unity engine (UnityEngine): UnityEngine.UI, state holders for the UI the debug menus build
// (nothing is drawn). Setting a Slider's value clamps it and tells the listeners of a change;
// a Button's onClick runs when host/ or a test invokes it.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
public class Graphic : MonoBehaviour
{
	public Color color { get; set; } = Color.white;
}
public class Text : Graphic
{
	public string text { get; set; } = "";
	public TextAnchor alignment { get; set; }
}
public class Image : Graphic { }

public class Button : MonoBehaviour
{
	[Serializable] public class ButtonClickedEvent : UnityEvent { }
	public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
}

public class Slider : MonoBehaviour
{
	[Serializable] public class SliderEvent : UnityEvent<float> { }
	float value_;
	public float minValue { get; set; }
	public float maxValue { get; set; } = 1f;
	public SliderEvent onValueChanged { get; set; } = new SliderEvent();
	public float value {
		get { return value_; }
		set {
			float v = Mathf.Clamp(value, Math.Min(minValue, maxValue), Math.Max(minValue, maxValue));
			if (v == value_) return;
			value_ = v;
			onValueChanged.Invoke(v);
		}
	}
}

public class Scrollbar : MonoBehaviour
{
	public enum Direction { LeftToRight, RightToLeft, BottomToTop, TopToBottom }
	public Direction direction { get; set; }
}

public class ScrollRect : MonoBehaviour
{
	public RectTransform content { get; set; }
	public bool horizontal { get; set; } = true;
	public bool vertical { get; set; } = true;
	public Scrollbar verticalScrollbar { get; set; }
}
}
