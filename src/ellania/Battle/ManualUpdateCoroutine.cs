/*
 * Coroutine handles and timed waits for manually updated coroutines. The timer and wait
 * enumerators yield a ManualUpdateDeltaTime each step and add the delta the updater writes into
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Battle
{
	public class ManualUpdateCoroutine
	{
		LinkedListNode<ManualCoroutineUpdater.CoroutineData> node_;

		public ManualUpdateCoroutine(LinkedListNode<ManualCoroutineUpdater.CoroutineData> node)
		{
			node_ = node;
		}

		public bool is_running
		{
			// The node leaves the list when the coroutine finishes or is stopped, which is what a
			// coroutine waiting on this handle polls.
			get { return node_.List != null; }
		}
	}

	public static class ManualUpdateCoroutineTimer
	{
		public static IEnumerator New(float time, Action<float> on_update)
		{
			return New(time, TimeFunc.Liner, on_update, null);
		}

		public static IEnumerator New(float time, Func<float, float> time_func, Action<float> on_update)
		{
			return New(time, time_func, on_update, null);
		}

		public static IEnumerator New(float time, Action on_end)
		{
			return New(time, TimeFunc.Liner, null, on_end);
		}

		public static IEnumerator New(float time, Action<float> on_update, Action on_end)
		{
			return New(time, TimeFunc.Liner, on_update, on_end);
		}

		/// <summary>
		/// on_update receives time_func of the elapsed fraction, and then time_func(1) once time is
		/// reached; on_end runs after that. With time 1.0 and deltas of 0.4, the fractions are 0,
		/// 0.4, 0.8 and finally 1. With time 0 the loop is skipped and only the final calls run.
		/// </summary>
		public static IEnumerator New(float time, Func<float, float> time_func, Action<float> on_update, Action on_end)
		{
			float timer = 0.0f;
			var delta_time = new ManualUpdateDeltaTime();
			while (timer < time)
			{
				if (on_update != null)
				{
					on_update(time_func(timer / time));
				}
				yield return delta_time;
				timer += delta_time.value;
			}
			if (on_update != null)
			{
				on_update(time_func(1.0f));
			}

			if (on_end != null)
			{
				on_end();
			}
		}
	}

	/// <summary>
	/// When yielded, the updater treats it as a yield instruction and runs its enumerator until the
	/// summed deltas reach the given time.
	/// </summary>
	public class ManualUpdateCoroutineWait : IEnumerable, ManualUpdateYieldInstruction
	{
		float time_;

		public ManualUpdateCoroutineWait(float time)
		{
			time_ = time;
		}

		public IEnumerator GetEnumerator()
		{
			float timer = 0.0f;
			var delta_time = new ManualUpdateDeltaTime();
			while (timer < time_)
			{
				yield return delta_time;
				timer += delta_time.value;
			}
		}
	}

	public class ManualUpdateDeltaTime
	{
		public float value;
	}
}
