// Stand-in for the Unity engine (UnityEngine): UnityEngine.EventSystems. The EventSystem holds the current
// selection; no pointer events are raised (nothing is drawn or touched).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
public abstract class UIBehaviour : UnityEngine.MonoBehaviour
{
	public virtual bool IsActive() { return isActiveAndEnabled; }
}
public class EventSystem : UIBehaviour
{
	public static EventSystem current { get; set; }
	public GameObject currentSelectedGameObject { get; private set; }
	public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
	void OnEnable() { if (current == null) current = this; }
	void OnDisable() { if (current == this) current = null; }
}
public class StandaloneInputModule : UIBehaviour { }
public class TouchInputModule : UIBehaviour { }
}
