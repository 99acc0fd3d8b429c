// Stand-in for the Unity engine (UnityEngine): AsyncOperation, a piece of work that finishes later; a
// coroutine that yields one waits until isDone.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public class AsyncOperation : YieldInstruction
{
	internal bool done_;
	internal float progress_;
	public bool isDone { get { return done_; } }
	public float progress { get { return done_ ? 1f : progress_; } }
	public int priority;
	public bool allowSceneActivation = true;
	internal void Finish() { progress_ = 1f; done_ = true; }
}
}
