// Stand-in for PlayMaker's component (PlayMakerFSM): written from the callers in src/, not the real library.
// Holds one machine (HutongGames.PlayMaker.Fsm, built through the API described in Fsm.cs and given with
// SetFsm); starts it at its start state on Start unless it was started already (Fsm.Start), and ticks it
// each frame on Update/LateUpdate.
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
	private Fsm fsm_;

	public Fsm Fsm {
		get {
			if (fsm_ == null) SetFsm(new Fsm());
			return fsm_;
		}
	}

	public string FsmName { get { return Fsm.Name; } }
	public string ActiveStateName { get { return Fsm.ActiveStateName; } }
	public FsmVariables FsmVariables { get { return Fsm.Variables; } }

	public void SetFsm(Fsm fsm)
	{
		fsm_ = fsm;
		fsm.SetOwner(this);
	}

	public void SendEvent(string eventName)
	{
		Fsm.Event(eventName);
	}

	private void Start()
	{
		if (!Fsm.Started) Fsm.Start();
	}

	private void Update()
	{
		Fsm.Update();
	}

	private void LateUpdate()
	{
		Fsm.LateUpdate();
	}
}
