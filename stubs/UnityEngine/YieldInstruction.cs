// Stand-in for the Unity engine (UnityEngine): the things a coroutine may yield (see Coroutine for how
// each is waited on).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public class YieldInstruction { }
public sealed class WaitForSeconds : YieldInstruction
{
	internal float seconds_;
	public WaitForSeconds(float seconds) { seconds_ = seconds; }
}
public sealed class WaitForEndOfFrame : YieldInstruction { }
public sealed class WaitForFixedUpdate : YieldInstruction { }
}
