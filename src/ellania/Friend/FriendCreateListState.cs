/*
 * On entry, re-sorts the friend list's current items with the scene's saved sort type and order,
 * rebuilds the list items from the result, restores a saved scroll position, updates the sort
 * label and order button, then finishes at once.
 */
using UnityEngine;

namespace ellania.Friend
{
	[HutongGames.PlayMaker.ActionCategoryAttribute("Friend")]
	public class FriendCreateListState : HutongGames.PlayMaker.FsmStateAction
	{
		
		FriendMain friendmain_instance_;
		
		public override void OnEnter ()
		{
			friendmain_instance_ = Singleton<FriendMain>.instance;
			
			_first_sort();
			
			Finish();
		}
		
		private void _first_sort()
		{
			FriendSort.SortType type = friendmain_instance_.current_sort;
			
			// The sorted list is taken from item_list before deleteItemList runs, so the data
			// survives the item deletion that follows.
			System.Collections.Generic.List<FriendData> datum = Singleton<FriendMain>.instance.friend_list.setSort( type, friendmain_instance_.current_sort_order, friendmain_instance_.friend_list.item_list );
			
			friendmain_instance_.friend_list.deleteItemList();
			
			friendmain_instance_.friend_list.createItemList( datum );
			
			FriendSwitchData switch_data = GameSystem.scene_manager.getParameter() as FriendSwitchData;
			
			// Requires the scene parameter to be a FriendSwitchData; the scroll value is reset to
			// 0 after use, so the position is restored only once.
			if (switch_data.scroll_value_ > 0)
			{
				friendmain_instance_.friend_list.scroll_area.Value = switch_data.scroll_value_;
				
				switch_data.scroll_value_ = 0;
			}
			
			friendmain_instance_.setSortText( (int)type );
			friendmain_instance_.setSortOrder( friendmain_instance_.current_sort_order );
		}
	}

}
