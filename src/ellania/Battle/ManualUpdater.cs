/*
 * Advances a set of registered objects and a set of coroutines from one externally supplied time
 * step, passing registration, start and stop requests to the matching inner updater.
 */
using System.Collections.Generic;
using System.Collections;

namespace ellania.Battle
{
	public class ManualUpdater
	{
		ManualObjectUpdater object_;
		ManualCoroutineUpdater coroutine_;

		public ManualUpdater()
		{		
		}

		/// <summary>
		/// Call this before any other method, because every other method uses the two updaters
		/// created here.
		/// </summary>
		public void Initialize()
		{
			object_ = new ManualObjectUpdater();
			object_.Initialize();
			coroutine_ = new ManualCoroutineUpdater();
			coroutine_.Initialize();
		}

		public void Update(float delta_time)
		{
			// Within each tick, objects advance before coroutines.
			object_.Update(delta_time);
			coroutine_.Update(delta_time);
		}

		public void RegisterObject(ManualUpdateObjectInterface obj)
		{
			object_.RegisterObject(obj);
		}

		public void UnregisterObject(ManualUpdateObjectInterface obj)
		{
			object_.UnregisterObject(obj);
		}

		public ManualUpdateCoroutine StartCoroutine(IEnumerator enumerator)
		{
			return coroutine_.StartCoroutine(enumerator);
		}

		public void StopCoroutine(IEnumerator enumerator)
		{
			coroutine_.StopCoroutine(enumerator);
		}

		public void StopAllCoroutine()
		{
			coroutine_.StopAllCoroutine();
		}
	}
}
