// Stand-in for the Unity engine (UnityEngine): ScriptableObject, a data object outside the scene tree
// (Awake and OnEnable when created, OnDisable and OnDestroy when destroyed).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public class ScriptableObject : Object
{
	public static ScriptableObject CreateInstance(Type type)
	{
		var o = (ScriptableObject)Activator.CreateInstance(type, true);
		o.Wake();
		return o;
	}
	public static ScriptableObject CreateInstance(string className)
	{
		Type t = EngineLoop.FindType(className);
		return t == null ? null : CreateInstance(t);
	}
	public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	internal void Wake() { EngineLoop.Send(this, "Awake"); EngineLoop.Send(this, "OnEnable"); }
	internal override void DoDestroy()
	{
		EngineLoop.Send(this, "OnDisable");
		EngineLoop.Send(this, "OnDestroy");
		destroyed_ = true;
	}
}
}
