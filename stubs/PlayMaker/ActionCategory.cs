// Stand-in for PlayMaker (HutongGames.PlayMaker): written from the callers in src/, not the real library.
using System;
using System.Collections;
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
public enum ActionCategory { ScriptControl }
public sealed class ActionCategoryAttribute : Attribute { public ActionCategoryAttribute(string c) { } public ActionCategoryAttribute(ActionCategory c) { } }
}
