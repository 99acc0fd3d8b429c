/*
 * One portal area button. AreaPlaceManager toggles its collider, mask, next marker and badge.
 * _push, which nothing shown calls directly, sends the player to the map and records this area's
 * id as the selected area.
 */
using UnityEngine;

namespace ellania.Portal
{
	public class AreaPlaceItem : MonoBehaviour
	{
		[SerializeField] private BoxCollider2D button_collider_;
		
		[SerializeField] private GameObject item_mask_;
		[SerializeField] private GameObject next_;
		[SerializeField] private Badge badge_;
		
		/// <summary>
		/// Matched against AreaData.area_id by AreaPlaceManager.
		/// </summary>
		[SerializeField] private int area_id_;
		
		
		//========================================================
		#region properties
		
		public int area_id { get { return area_id_; } set { area_id_ = value; } }
		
		#endregion
		//========================================================
		#region public method
		
		public void setColliderEnable(bool enable)
		{
			button_collider_.enabled = enable;
		}
		
		public void setMaskEnable(bool enable)
		{
			item_mask_.SetActive(enable);
		}
		
		public void setNextEnable(bool enable)
		{
			next_.SetActive(enable);
		}
		
		public void setBadge(int num)
		{
			// Fetches the Badge component on badge_'s own GameObject. The call clamps the count
			// and hides the badge for zero.
			badge_.GetComponent<Badge>().setBadgeNumber(num);
		}
		
		public void setPosition(Vector3 position)
		{
			transform.localPosition =  position;
		}
		
		#endregion
		//========================================================
		#region private method
		
		private void _push()
		{
			Singleton<HomeMain>.instance.goToMap();
			// Written after goToMap returns, into shared game data.
			GameSystem.instance.game_data.select_area_id_ = area_id_;
		}
		
		#endregion
		//========================================================
	}
}
