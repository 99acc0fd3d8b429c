/*
 * Steps coroutines only when its owner calls Update, not through Unity's scheduler. Each coroutine
 * is a CoroutineData node in a linked list, and current_ is the enumerator advanced next. While a
 * coroutine waits on a nested ManualUpdateCoroutine or a ManualUpdateYieldInstruction, current_ is
 * swapped for a wrapper and set back when the wait ends. A yielded ManualUpdateDeltaTime receives
 * the step's delta, which is how timers advance. Initialize must run before any other call.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace ellania.Battle
{
	public class ManualCoroutineUpdater
	{
		/// <summary>
		/// start_ identifies the coroutine for Start and Stop lookups; coroutine_ is the handle
		/// given to callers, tied to the list node.
		/// </summary>
		public class CoroutineData
		{
			public IEnumerator start_;
			public IEnumerator current_;
			public ManualUpdateCoroutine coroutine_;
		}

		LinkedList<CoroutineData> coroutines_;

		public ManualCoroutineUpdater()
		{
		}

		public void Initialize()
		{
			coroutines_ = new LinkedList<CoroutineData>();
		}

		public void Update(float delta_time)
		{
			// Next is read before updating because UpdateCoroutine may remove the finished node.
			var it = coroutines_.First;
			while (it != null)
			{
				var current = it;
				it = it.Next;
				UpdateCoroutine(current, delta_time);
			}
		}

		#region CoroutineFunction.

		/// <summary>
		/// Starting an enumerator that is already listed returns the existing handle rather than
		/// adding a second entry. A new coroutine takes its first step immediately with a delta of
		/// 0.
		/// </summary>
		public ManualUpdateCoroutine StartCoroutine(IEnumerator enumerator)
		{
			CoroutineData data = null;
			for (var it = coroutines_.First; it != null; it = it.Next)
			{
				if (it.Value.start_ == enumerator)
				{
					data = it.Value;
					break;
				}
			}

			if (data == null)
			{
				data = new CoroutineData();
				data.start_ = enumerator;
				data.current_ = data.start_;
				var node = new LinkedListNode<CoroutineData>(data);
				data.coroutine_ = new ManualUpdateCoroutine(node);
				coroutines_.AddLast(node);
				UpdateCoroutine(node, 0.0f);
			}
			return data.coroutine_;
		}

		public void StopCoroutine(IEnumerator enumerator)
		{
			var it = coroutines_.First;
			while (it != null)
			{
				var current = it;
				it = it.Next;
				if (current.Value.start_ == enumerator)
				{
					coroutines_.Remove(current);
					// Only the first match is removed, and removal detaches the node, so its
					// handle's is_running turns false.
					break;
				}
			}
		}

		public void StopAllCoroutine()
		{
			coroutines_.Clear();
		}

		/// <summary>
		/// A ManualUpdateDeltaTime yielded here gets this step's delta and is read when the
		/// coroutine resumes on the next step. Any other value, such as null, just waits one step.
		/// </summary>
		void UpdateCoroutine(LinkedListNode<CoroutineData> node, float delta_time)
		{
			var value = node.Value;
			var current = value.current_;
			if (current.MoveNext())
			{
				var c = current.Current;
				var coroutine = c as ManualUpdateCoroutine;
				if (coroutine != null)
				{
					value.current_ = CoroutineEnumerator(value, value.current_, coroutine);
				}
				else
				{
					var yield_instruction = c as ManualUpdateYieldInstruction;
					if (yield_instruction != null)
					{
						value.current_ = YieldInstructionEnumerator(value, value.current_, yield_instruction.GetEnumerator());
					}
					else
					{
						var delta_time_object = c as ManualUpdateDeltaTime;
						if (delta_time_object != null)
						{
							delta_time_object.value = delta_time;
						}
					}
				}
			}
			else
			{
				coroutines_.Remove(node);
			}
		}

		static void DebugOutStack(string label, Stack<IEnumerator> stack)
		{
			StringBuilder message = new StringBuilder();
			message.Append(label);
			foreach(var ie in stack)
			{
				message.AppendLine(ie.ToString());
			}
			Debug.Log(message.ToString());
		}

		/// <summary>
		/// Polls the nested handle each step. Restoring data.current_ before advancing means a wait
		/// yielded at that point is wrapped around the original enumerator by UpdateCoroutine, and
		/// the step that ends the wait is not lost.
		/// </summary>
		static IEnumerator CoroutineEnumerator(CoroutineData data, IEnumerator enumerator, ManualUpdateCoroutine coroutine)
		{
			while (coroutine.is_running) {
				yield return null;
			}

			data.current_ = enumerator;
			if (enumerator.MoveNext()) {
				yield return enumerator.Current;
			}
		}

		/// <summary>
		/// Forwards every value of the instruction's enumerator, so any ManualUpdateDeltaTime it
		/// yields still receives the delta, then resumes the original as CoroutineEnumerator does.
		/// </summary>
		static IEnumerator YieldInstructionEnumerator(CoroutineData data, IEnumerator enumerator, IEnumerator yield_instruction)
		{
			while (yield_instruction.MoveNext())
			{
				yield return yield_instruction.Current;
			}

			data.current_ = enumerator;
			if (enumerator.MoveNext())
			{
				yield return enumerator.Current;
			}
		}

		#endregion
	}
}
