/*
 * Unity component base stepped by a ManualObjectUpdater rather than by Unity's Update, with its
 * own manually stepped coroutines. OnUpdate does nothing while the GameObject is inactive in the
 * hierarchy. Otherwise it calls ManualUpdate, then advances the coroutines with the same delta.
 * The coroutine updater is created on first start, and OnDestroy removes the node from whatever
 * list holds it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Battle
{
	public class ManualUpdateMonoBehaviour : MonoBehaviour, ManualUpdateObjectInterface
	{
		LinkedListNode<ManualUpdateObjectInterface> manual_update_object_node_;

		#region ManualUpdateObjectInterface.

		public LinkedListNode<ManualUpdateObjectInterface> manual_update_object_node
		{
			// Created lazily and reused, so RegisterObject, UnregisterObject and OnDestroy all
			// deal with the same node.
			get
			{
				if (manual_update_object_node_ == null)
				{
					manual_update_object_node_ = new LinkedListNode<ManualUpdateObjectInterface>(this);
				}
				return manual_update_object_node_;
			}
		}

		public void OnUpdate(float delta_time)
		{
			if (gameObject.activeInHierarchy)
			{
				// ManualUpdate runs before the coroutines, so a coroutine step sees the state the
				// subclass just updated.
				ManualUpdate(delta_time);

				if (coroutine_updater_ != null)
				{
					coroutine_updater_.Update(delta_time);
				}
			}
		}

		public virtual void ManualUpdate(float delta_time)
		{
		}

		#endregion

		ManualCoroutineUpdater coroutine_updater_;

		#region CoroutineFunction.

		public ManualUpdateCoroutine StartManualUpdateCoroutine(IEnumerator enumerator)
		{
			if (coroutine_updater_ == null)
			{
				coroutine_updater_ = new ManualCoroutineUpdater();
				coroutine_updater_.Initialize();
			}
			return coroutine_updater_.StartCoroutine(enumerator);
		}

		public void StopManualUpdateCoroutine(IEnumerator enumerator)
		{
			if (coroutine_updater_ != null)
			{
				coroutine_updater_.StopCoroutine(enumerator);
			}
		}
		
		public void StopAllManualUpdateCoroutine()
		{
			if (coroutine_updater_ != null)
			{
				coroutine_updater_.StopAllCoroutine();
			}
		}

		#endregion

		/// <summary>
		/// Overrides need to call this base method to keep the node removal.
		/// </summary>
		protected virtual void OnDestroy()
		{
			if (manual_update_object_node_ != null && manual_update_object_node_.List != null)
			{
				manual_update_object_node_.List.Remove(manual_update_object_node_);
			}
		}
	}
}
