/*
 * Plain base class for objects driven by a ManualObjectUpdater, with the same lazily created list
 * node as ManualUpdateMonoBehaviour. Subclasses override OnUpdate, and Wait builds a
 * ManualUpdateCoroutineWait to yield from a manually updated coroutine.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Battle
{
	public class ManualUpdateObject : ManualUpdateObjectInterface
	{
		LinkedListNode<ManualUpdateObjectInterface> manual_update_object_node_;

		public LinkedListNode<ManualUpdateObjectInterface> manual_update_object_node
		{
			get
			{
				if (manual_update_object_node_ == null)
				{
					manual_update_object_node_ = new LinkedListNode<ManualUpdateObjectInterface>(this);
				}
				return manual_update_object_node_;
			}
		}

		public virtual void OnUpdate(float delta_time) 
		{
		}
		
		public static ManualUpdateCoroutineWait Wait(float time)
		{
			return new ManualUpdateCoroutineWait(time);
		}

		~ManualUpdateObject() 
		{
			if (manual_update_object_node_ != null && manual_update_object_node_.List != null)
			{
				manual_update_object_node_.List.Remove(manual_update_object_node_);
			}
		}
	}
}
