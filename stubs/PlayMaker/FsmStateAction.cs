// Stand-in for PlayMaker (HutongGames.PlayMaker): written from the callers in src/, not the real library.
using System;
using System.Collections;
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
public abstract class FsmStateAction
{
    public virtual void Reset() { }
    public virtual void Awake() { }
    public virtual void OnEnter() { }
    public virtual void OnUpdate() { }
    public virtual void OnLateUpdate() { }
    public virtual void OnExit() { }
}
}
