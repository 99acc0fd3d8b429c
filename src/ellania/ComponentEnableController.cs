/*
 * Records which T components under a root are enabled so setEnable can turn just those off and
 * back on; the static setForcedEnableAll instead sets every T, including ones on inactive objects.
 */
using UnityEngine;
using System.Collections;

namespace ellania
{
	public class ComponentEnableController<T> where T : UnityEngine.Behaviour
	{
		private System.Collections.ArrayList list_ = new System.Collections.ArrayList();

		public virtual void clearList()
		{
			list_.Clear();
		}
		
		public virtual void addList( GameObject in_root_object )
		{
			// Trans閉じてるのにBoxColiderがregistしちゃうから下のレイヤならfalse
			T[] l_objects = in_root_object.GetComponentsInChildren<T>();
			foreach( var comp in l_objects )
			{
				// Components already disabled here are skipped, so setEnable(true) never turns
				// them on.
				if( comp.enabled )
				{
					list_.Add( comp );	
				}
			}
		}
		
		public virtual void setEnable( bool in_enabled )
		{
			foreach( T comp in list_ )
			{
				comp.enabled = in_enabled; 
			}
		}
		
		public static void setForcedEnableAll( GameObject in_root_object, bool in_enabled )
		{
			var l_objects = in_root_object.GetComponentsInChildren<T>(true);
			foreach( T comp in l_objects )
			{
				comp.enabled = in_enabled;
			}
		}
	}
}
