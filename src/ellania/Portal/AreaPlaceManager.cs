/*
 * Lays out portal area buttons from server area data. setAreaData hides every item, then each
 * AreaData entry either sets the event icon's feature flag or shows the matching open item with
 * its badge and next marker. Shown items are collected in open_place_list_, and setOpenPlaceEnable
 * switches only their colliders.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Portal
{
	public class AreaPlaceManager : MonoBehaviour
	{
		/// <summary>
		/// Area id that gets the next marker, set on each setAreaData call.
		/// </summary>
		private int next_area_id_;
		
		[SerializeField] private List<AreaPlaceItem> item_list_ = new List<AreaPlaceItem>();
		/// <summary>
		/// Filled by _setOpenAreaPlaceSetting. These are the items whose colliders
		/// setOpenPlaceEnable touches.
		/// </summary>
		private List<AreaPlaceItem> open_place_list_ = new List<AreaPlaceItem>();
		
		
		//================================================================
		#region properties
		
		public int next_area_id { get { return next_area_id_; } }
		
		#endregion
		//================================================================
		#region public method
		
		public void setAreaData(AreaData[] in_area_data, int in_next_area_id)
		{
			_setAreaData(in_area_data, in_next_area_id);
		}
		
		public void setOpenPlaceEnable(bool in_enabled)
		{
			_enableOpenPlaceCollider(in_enabled);
		}
		
		#endregion
		//================================================================
		#region private method
		
		private void _enableItem(bool in_enabled)
		{
			foreach(AreaPlaceItem item in item_list_)
			{
				item.gameObject.SetActive(in_enabled);
			}
		}
		
		private void _enableOpenPlaceCollider(bool in_enabled)
		{
			foreach(AreaPlaceItem item in open_place_list_)
			{
				item.setColliderEnable(in_enabled);
			}
		}
		
		private void _setAreaData(AreaData[] in_area_data, int in_next_area_id)
		{
			next_area_id_ = in_next_area_id;
			// Hides all items first, so only areas marked open below end up visible.
			_enableItem(false);
			foreach(AreaData area in in_area_data)
			{
				_setOpenAreaPlaceSetting(area);
			}
		}
		
		private void _setOpenAreaPlaceSetting(AreaData in_area_data)
		{
			// Ids of 1000 or more map to no item. They only turn on the event icon's feature flag.
			if(in_area_data.area_id >= 1000)
			{
				Singleton<HomeMain>.instance.event_icon_item.setFeatureOpen(true);
				return;
			}
			
			for(int loop = 0; loop < item_list_.Count; loop ++)
			{
				if(in_area_data.area_id != item_list_[loop].area_id)
					continue;
				
				// A closed area stays hidden, and the search stops at its first matching item.
				if(in_area_data.is_open == 0)
					return;
				
				item_list_[loop].gameObject.SetActive(true);
				item_list_[loop].setMaskEnable(false);
				item_list_[loop].setBadge(in_area_data.badge);
				
				// Example: with next id 3 and open area 3 with badge 2, the item is shown unmasked
				// with badge 2 and the next marker.
				if(item_list_[loop].area_id == next_area_id_)
				{
					item_list_[loop].setNextEnable(true);
				}
				
				open_place_list_.Add(item_list_[loop]);
			}
		}
		
		#endregion
		//================================================================
	}
}
