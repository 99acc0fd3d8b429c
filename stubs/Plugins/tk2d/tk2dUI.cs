// Stand-in for 2D Toolkit (tk2d) UI: written from the callers in src/, not the real library.
// Nothing reads real touches here. A host or a test presses a control with its plain methods:
//   tk2dUIItem.SimulateDown(position), SimulateRelease(over), SimulateClick() raise OnDown,
//   OnUp, OnClick and OnRelease (and their UIItem variants and SendMessage targets) in that order;
//   tk2dButton.SimulateClick() raises ButtonPressedEvent and sends messageName to targetObject.
//   tk2dUIManager.Instance.RaiseInputUpdate() runs the OnInputUpdate listeners once (its Update
//   does it every frame).
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dButton : MonoBehaviour
{
	public delegate void ButtonHandlerDelegate(tk2dButton source);
	public event ButtonHandlerDelegate ButtonPressedEvent;
	public Camera viewCamera;
	public GameObject targetObject;
	public string messageName = "";

	public void SimulateClick()
	{
		if (ButtonPressedEvent != null) ButtonPressedEvent(this);
		if (targetObject != null && !string.IsNullOrEmpty(messageName)) targetObject.SendMessage(messageName);
	}
}

public struct tk2dUITouch
{
	public Vector2 position;
	public Vector2 deltaPosition;
}

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown, OnUp, OnClick, OnRelease;
	public event Action<tk2dUIItem> OnDownUIItem, OnUpUIItem, OnClickUIItem, OnReleaseUIItem;
	public GameObject sendMessageTarget;
	public string SendMessageOnDownMethodName = "", SendMessageOnUpMethodName = "";
	public string SendMessageOnClickMethodName = "", SendMessageOnReleaseMethodName = "";

	public bool IsPressed { get; private set; }
	public tk2dUITouch Touch { get; private set; }

	public void SimulateDown(Vector2 position)
	{
		Touch = new tk2dUITouch { position = position };
		IsPressed = true;
		Raise(OnDown, OnDownUIItem, SendMessageOnDownMethodName);
	}

	/// <summary>Moves the held touch; OnInputUpdate listeners read it through Touch.</summary>
	public void SimulateMove(Vector2 position)
	{
		Touch = new tk2dUITouch { position = position, deltaPosition = position - Touch.position };
	}

	/// <summary>Lets go of a press: over the item it is a click (OnUp, OnClick), else only OnRelease.</summary>
	public void SimulateRelease(bool over)
	{
		if (!IsPressed) return;
		IsPressed = false;
		if (over) {
			Raise(OnUp, OnUpUIItem, SendMessageOnUpMethodName);
			Raise(OnClick, OnClickUIItem, SendMessageOnClickMethodName);
		}
		Raise(OnRelease, OnReleaseUIItem, SendMessageOnReleaseMethodName);
	}

	/// <summary>Lets go of a held press without a click (only OnRelease).</summary>
	public void Exit() { SimulateRelease(false); }

	public void SimulateClick()
	{
		SimulateDown(Touch.position);
		SimulateRelease(true);
	}

	void Raise(Action plain, Action<tk2dUIItem> withItem, string methodName)
	{
		if (plain != null) plain();
		if (withItem != null) withItem(this);
		if (sendMessageTarget != null && !string.IsNullOrEmpty(methodName))
			sendMessageTarget.SendMessage(methodName, this, SendMessageOptions.DontRequireReceiver);
	}
}

public class tk2dUIManager : MonoBehaviour
{
	static tk2dUIManager instance;
	readonly List<tk2dUICamera> cameras = new List<tk2dUICamera>();

	public event Action OnInputUpdate;

	public static tk2dUIManager Instance__NoCreate { get { return instance; } }
	public static tk2dUIManager Instance {
		get {
			if (instance == null) instance = new GameObject("tk2dUIManager").AddComponent<tk2dUIManager>();
			return instance;
		}
	}

	void Awake() { if (instance == null) instance = this; }
	void OnDestroy() { if (instance == this) instance = null; }
	void Update() { RaiseInputUpdate(); }

	public void RaiseInputUpdate() { if (OnInputUpdate != null) OnInputUpdate(); }

	internal void Register(tk2dUICamera cam, bool add)
	{
		cameras.Remove(cam);
		if (add) cameras.Add(cam);
	}

	/// <summary>The camera of the first UI camera whose raycast mask holds the control's layer.</summary>
	public Camera GetUICameraForControl(GameObject control)
	{
		foreach (tk2dUICamera cam in cameras)
			if ((cam.raycastLayerMask & (1 << control.layer)) != 0) return cam.GetComponent<Camera>();
		return null;
	}
}

public class tk2dUICamera : MonoBehaviour
{
	public enum tk2dRaycastType { Physics3D, Physics2D }
	// Set by src/Target2DCameraClipper.cs through reflection under this name.
#pragma warning disable 414
	[SerializeField] tk2dRaycastType raycastType = tk2dRaycastType.Physics3D;
#pragma warning restore 414
	internal int raycastLayerMask = -1;

	public void AssignRaycastLayerMask(int mask) { raycastLayerMask = mask; }

	void OnEnable() { tk2dUIManager.Instance.Register(this, true); }
	void OnDisable() { if (tk2dUIManager.Instance__NoCreate != null) tk2dUIManager.Instance__NoCreate.Register(this, false); }
}

public class tk2dUIScrollableArea : MonoBehaviour
{
	public enum Axes { XAxis, YAxis }
	public Axes scrollAxes = Axes.YAxis;
	public tk2dUIItem backgroundUIItem;
	public bool allowSwipeScrolling = true;
	public event Action<tk2dUIScrollableArea> OnScroll;
	[SerializeField] float contentLength, visibleAreaLength, value;

	public float ContentLength { get { return contentLength; } set { contentLength = value; } }
	public float VisibleAreaLength { get { return visibleAreaLength; } set { visibleAreaLength = value; } }

	/// <summary>Scroll position from 0 (start) to 1 (end); a change raises OnScroll.</summary>
	public float Value {
		get { return value; }
		set {
			float v = value < 0f ? 0f : (value > 1f ? 1f : value);
			if (v == this.value) return;
			this.value = v;
			if (OnScroll != null) OnScroll(this);
		}
	}
}

public class tk2dUIScrollbar : MonoBehaviour
{
	public float scrollBarLength, thumbLength;
	float value;
	public float Value { get { return value; } set { this.value = value < 0f ? 0f : (value > 1f ? 1f : value); } }
}

public class tk2dUIProgressBar : MonoBehaviour
{
	float value;
	public float Value { get { return value; } set { this.value = value < 0f ? 0f : (value > 1f ? 1f : value); } }
}

public class tk2dUITweenItem : MonoBehaviour { }
