/*
 * Scene singleton shared by the HelperFriend actions. It holds the fetched helper data, the
 * current selection, the list view and its slider, and the FSM. Other code learns of a selection
 * only through the selectHelperFriend event.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.HelperFriend
{
	public class HelperFriendListController : Singleton<HelperFriendListController>
	{
		[SerializeField] private PlayMakerFSM this_fsm_;
		[SerializeField] private RaidBoss.RaidFriendItem friend_item_object_;
		[SerializeField] private Map.FriendList friend_list_;
		[SerializeField] private Slider friend_slider_;
		
		/// <summary>
		/// Written from outside, then read by HelperFriendEnd when it raises the selection event.
		/// </summary>
		private FriendData select_helper_friend_data_;
		/// <summary>
		/// Filled by HelperFriendConnection and read by HelperFriendInitialize. The setter replaces
		/// the whole list.
		/// </summary>
		private List<FriendData> helper_friend_data_list_ = new List<FriendData>();

		/// <summary>
		/// Fired by selectHelperFriendItem with the chosen helper.
		/// </summary>
		public event selectHelperFriendHandler selectHelperFriend;


		//========================================================================
		#region properties

		public PlayMakerFSM this_fsm { get { return this_fsm_; } }

		public FriendData select_helper_friend_data { get { return select_helper_friend_data_; } set { select_helper_friend_data_ = value; } }
		public List<FriendData> helper_friend_data_list { get { return helper_friend_data_list_; } set { helper_friend_data_list_ = value; } }

		public RaidBoss.RaidFriendItem friend_item_object { get { return friend_item_object_; } }
		public Map.FriendList friend_list { get { return friend_list_; } }
		public Slider friend_slider { get { return friend_slider_; } }

		#endregion
		//========================================================================
		#region public method
		
		public void selectHelperFriendItem(FriendData friend_data)
		{
			// With no subscriber the selection is dropped and only an error is logged.
			if(selectHelperFriend != null)
				selectHelperFriend(friend_data);
			else
				Debug.LogError("***** selectHelperFriend is null *****");
		}
		
		#endregion
		//========================================================================
		#region private method
		
		private void Awake()
		{
			// Sets up the list view with the RaidFriendItem prefab. Items are created later by
			// createItemList.
			friend_list_.initialize<RaidBoss.RaidFriendItem>(friend_item_object_);
		}
		
		#endregion
		//========================================================================
	}
}
