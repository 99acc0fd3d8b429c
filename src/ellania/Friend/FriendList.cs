using UnityEngine;

namespace ellania.Friend
{
	/// <summary>
	/// Item list for friends; sorting is passed on to FriendSort.
	/// </summary>
	public class FriendList : BaseList< FriendData >
	{
		
		private FriendSort sort_ = new FriendSort();
		
		public System.Collections.Generic.List<FriendData> setSort( FriendSort.SortType in_type, SortOrder in_sort_order, System.Collections.Generic.List<FriendData> in_list ) 
		{
			return sort_.setSort( (int)in_type, in_sort_order, in_list );
		}
	}

}
