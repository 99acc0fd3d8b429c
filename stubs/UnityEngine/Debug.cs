// Stand-in for the Unity engine (UnityEngine): Debug, writing to the console (errors and exceptions to
// standard error) and passing each message to Application's log callbacks.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public enum LogType { Error, Assert, Warning, Log, Exception }

public static class Debug
{
	public static bool isDebugBuild = true;
	public static void Log(object message) { Write(LogType.Log, message); }
	/// <summary>
	/// The context argument is ignored here, while Unity uses it to point at that object in the
	/// editor.
	/// </summary>
	public static void Log(object message, Object context) { Write(LogType.Log, message); }
	public static void LogWarning(object message) { Write(LogType.Warning, message); }
	public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
	public static void LogError(object message) { Write(LogType.Error, message); }
	public static void LogError(object message, Object context) { Write(LogType.Error, message); }
	public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
	public static void LogException(Exception exception, Object context) { Write(LogType.Exception, exception); }
	public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
	public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
	/// <summary>
	/// Break does nothing here, unlike Unity, where it pauses the editor.
	/// </summary>
	public static void Break() { }
	public static void DrawLine(Vector3 start, Vector3 end) { }
	public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	public static void DrawRay(Vector3 start, Vector3 dir) { }
	public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }

	static void Write(LogType type, object message)
	{
		string text = message == null ? "Null" : message.ToString();
		string trace = message is Exception e ? e.StackTrace ?? "" : "";
		string line = type == LogType.Log ? text : type + ": " + text;
		if (type == LogType.Log || type == LogType.Warning) Console.Out.WriteLine(line);
		else Console.Error.WriteLine(line);
		Application.Logged(text, trace, type);
	}
}
}
