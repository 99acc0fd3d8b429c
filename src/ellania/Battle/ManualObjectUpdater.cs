/*
 * Holds the objects its owner updates each frame through Update. Each object supplies its own list
 * node, so an object can sit in at most one list at a time. Initialize must run first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Battle
{
	public class ManualObjectUpdater
	{
		LinkedList<ManualUpdateObjectInterface> objects_;

		public ManualObjectUpdater()
		{
		}

		public void Initialize()
		{
			objects_ = new LinkedList<ManualUpdateObjectInterface>();
		}

		public void Update(float delta_time)
		{
			// Next is taken before OnUpdate, so an object may unregister itself during its own
			// update.
			var it = objects_.First;
			while (it != null)
			{
				var current = it;
				it = it.Next;
				var obj = current.Value;
				obj.OnUpdate(delta_time);
			}
		}

		public void RegisterObject(ManualUpdateObjectInterface obj)
		{
			objects_.AddLast(obj.manual_update_object_node);
		}

		public void UnregisterObject(ManualUpdateObjectInterface obj)
		{
			var node = obj.manual_update_object_node;
			// A node that is in another list, or in none, is ignored.
			if (node.List == objects_)
			{
				objects_.Remove(node);
			}
		}
	}
}
