// Stand-in for the Unity engine (UnityEngine): the engine's exception types that src/ catches.
using System;

namespace UnityEngine
{
public class UnityException : SystemException
{
	public UnityException() { }
	public UnityException(string message) : base(message) { }
}
public class MissingComponentException : SystemException
{
	public MissingComponentException() { }
	public MissingComponentException(string message) : base(message) { }
}
}
