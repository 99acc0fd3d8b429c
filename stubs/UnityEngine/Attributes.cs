// Stand-in for the Unity engine (UnityEngine): the attributes src/ puts on its classes and fields. Only
// SerializeField (copied by Instantiate) and RequireComponent (added by AddComponent) have an effect.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public sealed class RequireComponent : Attribute
{
	internal readonly Type[] types_;
	public RequireComponent(Type requiredComponent) { types_ = new[] { requiredComponent }; }
	public RequireComponent(Type requiredComponent, Type requiredComponent2) { types_ = new[] { requiredComponent, requiredComponent2 }; }
}
[AttributeUsage(AttributeTargets.Field)] public abstract class PropertyAttribute : Attribute { }
public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
/// <summary>
/// The line count given here is dropped in this stub, while Unity's MultilineAttribute keeps it.
/// </summary>
public sealed class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
public sealed class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
}
