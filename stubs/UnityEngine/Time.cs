// Stand-in for the Unity engine (UnityEngine): Time, advanced by EngineLoop.Tick. time and deltaTime are
// scaled by timeScale; realtimeSinceStartup is the wall clock since the process started.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

namespace UnityEngine
{
public static class Time
{
	static readonly Stopwatch clock_ = Stopwatch.StartNew();
	public static float time { get; private set; }
	public static float deltaTime { get; private set; }
	public static float unscaledTime { get; private set; }
	public static float unscaledDeltaTime { get; private set; }
	public static float smoothDeltaTime { get { return deltaTime; } }
	public static float fixedDeltaTime = 0.02f;
	public static float fixedTime { get; internal set; }
	public static float timeScale = 1f;
	public static int frameCount { get; private set; }
	public static float timeSinceLevelLoad { get { return time - level_start_; } }
	internal static float level_start_;
	public static float realtimeSinceStartup { get { return (float)clock_.Elapsed.TotalSeconds; } }
	public static int captureFramerate;

	internal static void Advance(float dt)
	{
		frameCount++;
		unscaledDeltaTime = dt;
		unscaledTime += dt;
		deltaTime = dt * timeScale;
		time += deltaTime;
	}
}
}
