// Stand-in for the Unity engine (UnityEngine): Coroutine, an IEnumerator run by its MonoBehaviour a step at
// a time. A step runs until the next yield: null (or any other value) waits a frame, WaitForSeconds scaled
// time, WaitForEndOfFrame the frame's end, WaitForFixedUpdate the next fixed step, a Coroutine its end, a
// WWW or AsyncOperation until isDone; a yielded IEnumerator runs nested at once, the outer one going on
// when it ends. An exception is logged and ends the coroutine. StartCoroutine runs the first step at once.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public sealed class Coroutine : YieldInstruction
{
	internal readonly MonoBehaviour owner_;
	internal readonly IEnumerator root_;
	internal readonly string name_;
	readonly Stack<IEnumerator> stack_ = new Stack<IEnumerator>();
	object wait_;
	float resume_at_;
	int frame_;
	internal bool done_;
	List<Coroutine> waiters_;

	internal Coroutine(MonoBehaviour owner, IEnumerator routine, string name)
	{
		owner_ = owner; root_ = routine; name_ = name;
		stack_.Push(routine);
	}

	internal void Stop()
	{
		if (done_) return;
		done_ = true;
		owner_.coroutines_.Remove(this);
		// a coroutine waiting on this one goes on at once, as in the engine
		if (waiters_ != null) foreach (Coroutine w in waiters_) if (!w.done_ && w.wait_ == this) w.Step();
	}

	// phase: 0 update, 1 end of frame, 2 fixed update
	internal bool Ready(int phase)
	{
		if (done_) return false;
		object w = wait_;
		if (w is WaitForEndOfFrame) return phase == 1;
		if (w is WaitForFixedUpdate) return phase == 2 && Time.frameCount > frame_;
		if (phase != 0) return false;
		if (w is WaitForSeconds) return Time.time >= resume_at_;
		if (w is Coroutine c) return c.done_;
		if (w is AsyncOperation op) return op.isDone;
		if (w is WWW www) return www.isDone;
		return Time.frameCount > frame_;
	}

	internal void Step()
	{
		while (!done_) {
			IEnumerator top = stack_.Peek();
			bool more;
			try {
				more = top.MoveNext();
			} catch (Exception ex) {
				Debug.LogException(ex);
				Stop();
				return;
			}
			if (!more) {
				stack_.Pop();
				if (stack_.Count == 0) { Stop(); return; }
				continue;
			}
			object y = top.Current;
			if (y is IEnumerator inner) { stack_.Push(inner); continue; }
			wait_ = y;
			frame_ = Time.frameCount;
			if (y is WaitForSeconds ws) resume_at_ = Time.time + ws.seconds_;
			if (y is Coroutine c && !c.done_) (c.waiters_ ?? (c.waiters_ = new List<Coroutine>())).Add(this);
			return;
		}
	}
}
}
