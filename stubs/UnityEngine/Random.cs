// Stand-in for the Unity engine (UnityEngine): Random, the engine's shared generator. Range(int, int) leaves
// out max; Range(float, float) and value include both ends. Set seed to repeat a run.
using System;

namespace UnityEngine
{
public static class Random
{
	static int seed_ = Environment.TickCount;
	static System.Random rng_ = new System.Random(seed_);

	public static int seed { get { return seed_; } set { seed_ = value; rng_ = new System.Random(value); } }
	public static float value { get { return rng_.Next(0, (1 << 24) + 1) / (float)(1 << 24); } }
	public static float Range(float min, float max) { return min + (max - min) * value; }
	public static int Range(int min, int max)
	{
		if (min == max) return min;
		if (min < max) return (int)(min + (long)(rng_.NextDouble() * ((long)max - min)));
		return (int)(min - (long)(rng_.NextDouble() * ((long)min - max)));
	}
}
}
