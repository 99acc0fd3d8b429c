// Stand-in for the Unity engine (UnityEngine): the engine's exception types that the game catches.
using System;

namespace UnityEngine
{
public class UnityException : Exception
{
	public UnityException() { }
	public UnityException(string message) : base(message) { }
}

public class MissingComponentException : Exception
{
	public MissingComponentException() { }
	public MissingComponentException(string message) : base(message) { }
}
}
