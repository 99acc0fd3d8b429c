// Stand-in for PlayMaker (HutongGames.PlayMaker): written from the callers in src/, not the real library.
// The attributes that src/ puts on its actions: only ActionCategory (by name).
using System;

namespace HutongGames.PlayMaker
{
public enum ActionCategory { ScriptControl }

[AttributeUsage(AttributeTargets.Class)]
public sealed class ActionCategoryAttribute : Attribute
{
	public string Category { get; private set; }
	public ActionCategoryAttribute(string category) { Category = category; }
	public ActionCategoryAttribute(ActionCategory category) { Category = category.ToString(); }
}
}
