// Stand-in for the Unity engine (UnityEngine): Behaviour, a component that can be enabled and disabled
// (OnEnable/OnDisable are called when that changes while its object is active).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public class Behaviour : Component
{
	internal bool enabled_ = true;
	internal bool on_enabled_;
	public bool enabled {
		get { return enabled_; }
		set { if (enabled_ == value) return; enabled_ = value; EngineLoop.Refresh(this); }
	}
	public bool isActiveAndEnabled { get { return enabled_ && game_object_ != null && game_object_.activeInHierarchy; } }
}
}
