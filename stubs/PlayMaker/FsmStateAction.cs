// Stand-in for PlayMaker (HutongGames.PlayMaker): written from the callers in src/, not the real library.
// The base of every state action. The machine (Fsm.cs) calls Reset when the action is added to a state,
// Awake once when the machine first starts, OnEnter on entering the state, OnUpdate/OnLateUpdate each
// frame while the action is not finished, and OnExit on leaving the state.
using UnityEngine;

namespace HutongGames.PlayMaker
{
public abstract class FsmStateAction
{
	public Fsm Fsm { get; internal set; }
	public FsmState State { get; internal set; }
	public GameObject Owner { get { return Fsm != null ? Fsm.GameObject : null; } }
	public bool Finished { get; internal set; }
	public bool Enabled { get; set; } = true;
	/// <summary>True between OnEnter and OnExit.</summary>
	public bool Entered { get; internal set; }

	/// <summary>Marks the action finished: it gets no more OnUpdate, and once every action of the
	/// state has finished the machine sends FINISHED (at once inside OnEnter/OnUpdate, else on its next tick).</summary>
	public void Finish()
	{
		Finished = true;
	}

	public virtual void Reset() { }
	public virtual void Awake() { }
	public virtual void OnEnter() { }
	public virtual void OnUpdate() { }
	public virtual void OnLateUpdate() { }
	public virtual void OnExit() { }
}
}
