// Stand-in for the Unity engine (UnityEngine): written from the callers in src/, not the real library.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public class SerializeField : Attribute { }
public class HideInInspector : Attribute { }
public class ExecuteInEditMode : Attribute { }
public class PropertyAttribute : Attribute { }
public class RequireComponent : Attribute { public RequireComponent(Type t) { } public RequireComponent(Type t, Type t2) { } }
public class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
public class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
public class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string t) { } }
}
