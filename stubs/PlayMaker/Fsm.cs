// Stand-in for PlayMaker (HutongGames.PlayMaker): written from the callers in src/, not the real library.
// A working state machine. Scenes are not loaded here, so host/ and tests build machines with this API:
//
//   var fsm = new Fsm("Boot");                                   // a machine (its Name)
//   fsm.AddState("Select", new ServerSelectState())              // a state, its actions in order
//      .AddTransition("FINISHED", "GetUrl")                      // event name -> state name
//      .AddTransition("Error", "Error");
//   fsm.AddState("GetUrl", new BootGetUrlConnection { ... });
//   fsm.AddGlobalTransition("Reset", "Select");                  // taken when the active state has none
//   fsm.StartState = "Select";                                   // default: the first state added
//   fsm.Variables.Add(new FsmInt("filter_counter") { Value = 0 });
//   fsm.AddSubFsm(subFsm, "QuestSelect");                        // a sub-machine, found by its Name
//                                                                //  through GetSubFsm; it runs while
//                                                                //  its host state is active (no host:
//                                                                //  while the parent runs)
//   gameObject.AddComponent<PlayMakerFSM>().SetFsm(fsm);         // starts on Start, ticks on Update
//
// Semantics: Start enters the start state (Awake runs once per action before the first start; Reset
// runs when an action is added to a state). Entering calls OnEnter on each enabled action in order, then
// starts the state's hosted sub-machines. Each tick calls OnUpdate (OnLateUpdate on LateUpdate) of the
// enabled actions not yet finished, then ticks the running sub-machines. When every enabled action has
// called Finish() and every hosted sub-machine has finished (Stop), FINISHED is sent once. Event(name)
// takes the active state's transition of that name, else a global one, else does nothing: OnExit on the
// actions that were entered, hosted sub-machines stop, then the new state is entered. An event sent while
// one of the machine's actions runs (OnEnter, OnUpdate, OnLateUpdate, and what they call) waits until that
// call has returned, then switches the state; the remaining actions of the left state get no
// OnEnter/OnUpdate. Events sent during OnExit, or to a machine that is not running, are dropped. Stop() leaves the active state and sets Finished; Start() on a stopped machine
// enters the start state again. More than MaxLoopCount transitions in one tick stop the chain.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HutongGames.PlayMaker
{
public class FsmEvent
{
	public static readonly FsmEvent Finished = new FsmEvent("FINISHED");
	public string Name { get; private set; }
	public FsmEvent(string name) { Name = name; }
}

public class FsmState
{
	private readonly List<FsmStateAction> actions_ = new List<FsmStateAction>();
	private readonly Dictionary<string, string> transitions_ = new Dictionary<string, string>();
	internal readonly List<Fsm> hosted_ = new List<Fsm>();

	public string Name { get; private set; }
	public Fsm Fsm { get; private set; }
	public IList<FsmStateAction> Actions { get { return actions_.AsReadOnly(); } }

	internal FsmState(Fsm fsm, string name) { Fsm = fsm; Name = name; }

	public FsmState AddAction(FsmStateAction action)
	{
		action.Fsm = Fsm;
		action.State = this;
		action.Reset();
		actions_.Add(action);
		return this;
	}

	public FsmState AddTransition(string eventName, string toState)
	{
		transitions_[eventName] = toState;
		return this;
	}

	internal string TransitionFor(string eventName)
	{
		string to;
		return transitions_.TryGetValue(eventName, out to) ? to : null;
	}
}

public class Fsm
{
	public const int MaxLoopCount = 1000;

	private readonly List<FsmState> states_ = new List<FsmState>();
	private readonly Dictionary<string, string> globals_ = new Dictionary<string, string>();
	private readonly List<Fsm> subs_ = new List<Fsm>();
	private MonoBehaviour owner_;
	private Fsm parent_;
	private string host_;
	private bool running_, exiting_, awoken_, finishedSent_;
	private int entry_, loopCount_, inAction_;
	private readonly Queue<string> pending_ = new Queue<string>();

	public Fsm() : this("FSM") { }
	public Fsm(string name) { Name = name; Variables = new FsmVariables(); }

	public string Name { get; set; }
	public string StartState { get; set; }
	public FsmVariables Variables { get; private set; }
	public FsmState ActiveState { get; private set; }
	public string ActiveStateName { get { return ActiveState != null ? ActiveState.Name : string.Empty; } }
	public IList<FsmState> States { get { return states_.AsReadOnly(); } }
	/// <summary>Started at least once.</summary>
	public bool Started { get; private set; }
	public bool IsRunning { get { return running_; } }
	/// <summary>Stopped after running (Stop, or the host state of a sub-machine was left).</summary>
	public bool Finished { get; private set; }
	public GameObject GameObject { get { return owner_ != null ? owner_.gameObject : parent_ != null ? parent_.GameObject : null; } }

	internal void SetOwner(MonoBehaviour owner) { owner_ = owner; }

	public FsmState AddState(string name, params FsmStateAction[] actions)
	{
		var state = new FsmState(this, name);
		foreach (var a in actions) state.AddAction(a);
		states_.Add(state);
		if (StartState == null) StartState = name;
		return state;
	}

	public FsmState GetState(string name)
	{
		return states_.Find(s => s.Name == name);
	}

	public Fsm AddGlobalTransition(string eventName, string toState)
	{
		globals_[eventName] = toState;
		return this;
	}

	public Fsm AddSubFsm(Fsm sub, string hostState = null)
	{
		sub.parent_ = this;
		sub.host_ = hostState;
		subs_.Add(sub);
		if (hostState != null) GetState(hostState).hosted_.Add(sub);
		return sub;
	}

	public Fsm GetSubFsm(string name)
	{
		return subs_.Find(s => s.Name == name);
	}

	public FsmInt GetFsmInt(string name) { return Variables.GetFsmInt(name); }
	public FsmFloat GetFsmFloat(string name) { return Variables.GetFsmFloat(name); }

	public void Start()
	{
		if (running_) return;
		if (!awoken_) {
			awoken_ = true;
			foreach (var s in states_) foreach (var a in s.Actions) a.Awake();
		}
		Started = true;
		running_ = true;
		Finished = false;
		loopCount_ = 0;
		foreach (var sub in subs_.ToArray()) if (sub.host_ == null) sub.Start();
		var start = GetState(StartState);
		if (start != null) EnterState(start);
	}

	public void Stop()
	{
		if (!running_) return;
		if (!exiting_) ExitState();
		running_ = false;
		Finished = true;
		ActiveState = null;
		foreach (var sub in subs_.ToArray()) sub.Stop();
	}

	public void Event(FsmEvent fsmEvent)
	{
		if (fsmEvent != null) Event(fsmEvent.Name);
	}

	public void Event(string eventName)
	{
		if (!running_ || exiting_ || string.IsNullOrEmpty(eventName)) return;
		if (inAction_ > 0) { pending_.Enqueue(eventName); return; }
		string to = ActiveState != null ? ActiveState.TransitionFor(eventName) : null;
		if (to == null && !globals_.TryGetValue(eventName, out to)) return;
		var target = GetState(to);
		if (target == null) {
			Console.Error.WriteLine("Fsm " + Name + ": no state " + to + " for event " + eventName);
			return;
		}
		if (++loopCount_ > MaxLoopCount) {
			Console.Error.WriteLine("Fsm " + Name + ": more than " + MaxLoopCount + " transitions in one tick at " + ActiveStateName);
			return;
		}
		ExitState();
		if (running_) EnterState(target);
	}

	public void Update() { Tick(false); }
	public void LateUpdate() { Tick(true); }

	private void Tick(bool late)
	{
		if (!late) loopCount_ = 0;
		if (!running_) return;
		var state = ActiveState;
		int entry = entry_;
		if (state != null) {
			foreach (var a in state.Actions) {
				if (!a.Enabled || a.Finished) continue;
				if (late) Call(a.OnLateUpdate); else Call(a.OnUpdate);
				if (entry != entry_ || !running_) break;
			}
		}
		foreach (var sub in subs_.ToArray()) if (sub.running_) sub.Tick(late);
		CheckFinished(entry);
	}

	private void EnterState(FsmState state)
	{
		ActiveState = state;
		int entry = ++entry_;
		finishedSent_ = false;
		foreach (var a in state.Actions) { a.Finished = false; a.Entered = false; }
		foreach (var a in state.Actions) {
			if (!a.Enabled) continue;
			a.Entered = true;
			Call(a.OnEnter);
			if (entry != entry_ || !running_) return;
		}
		foreach (var sub in state.hosted_.ToArray()) {
			sub.Stop();
			sub.Start();
			if (entry != entry_ || !running_) return;
		}
		CheckFinished(entry);
	}

	/// <summary>Runs an action's callback; the events it sent are taken once it has returned.</summary>
	private void Call(Action callback)
	{
		inAction_++;
		try {
			callback();
		} finally {
			inAction_--;
			while (inAction_ == 0 && pending_.Count > 0) Event(pending_.Dequeue());
		}
	}

	private void ExitState()
	{
		var state = ActiveState;
		if (state == null) return;
		exiting_ = true;
		try {
			foreach (var a in state.Actions) {
				if (!a.Entered) continue;
				a.Entered = false;
				a.OnExit();
			}
			foreach (var sub in state.hosted_) sub.Stop();
		} finally {
			exiting_ = false;
		}
		ActiveState = null;
	}

	private void CheckFinished(int entry)
	{
		var state = ActiveState;
		if (entry != entry_ || !running_ || finishedSent_ || state == null) return;
		foreach (var a in state.Actions) if (a.Enabled && !a.Finished) return;
		foreach (var sub in state.hosted_) if (!sub.Finished) return;
		finishedSent_ = true;
		Event(FsmEvent.Finished);
	}
}
}
