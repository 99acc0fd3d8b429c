/*
 * Drives the group of friend-menu buttons. In Start it gives each button its target scene, list
 * type and owner, and starts its move animation. Presses are relayed outward through push_event.
 * Update watches the first button's animation and, when it ends, hides the scene's guard collider
 * and disables itself.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Friend
{
	public class FriendButtonMain : MonoBehaviour
	{
		public enum FriendButtonType
		{
			None = 0,
			Follow,
			Follower,
			Search,
		};

		[SerializeField]
		private List<ButtonData> button_list_;

		//=====================================================================
		// public member function : 

		// プッシュイベント
		public event PushFriendButton push_event
		{
			add{ push_event_ += value; }
			remove{ push_event_ -= value; }
		}
		/// <summary>
		/// A private backing event; push_event only adds and removes handlers, so outside code
		/// cannot raise it.
		/// </summary>
		private event PushFriendButton push_event_;

		public void setButtonEnables( bool in_enables )
		{
			foreach( ButtonData button_data_ in button_list_ )
			{
				button_data_.button.button_collider.enabled = in_enables;
			}
		}

		public void setButtonMove( int in_move_point )
		{
			foreach( ButtonData button_data_ in button_list_ )
			{
				button_data_.button_anime_.setPoint( in_move_point );
			}
		}


		public void pushFreindButton( string in_scene_name, ListType in_type)
		{
			// Raises the event directly, so a handler must already be subscribed. FriendSceneMain
			// adds one in its Awake.
			push_event_( in_scene_name, in_type );
		}

		void Start()
		{
			foreach( ButtonData button_data_ in button_list_ )
			{
				button_data_.button.next_scene_name = button_data_.next_scene_name;
				button_data_.button.list_type = button_data_.list_type;
				button_data_.button.owner = this;
				button_data_.button_anime_.setPoint( 1 );
			}
		}

		void Update()
		{
			// Only the first entry's animation decides when the entrance ends, so button_list_
			// must hold at least one element.
			if( button_list_[0].button_anime_.isEnd() )
			{
				Singleton<FriendSceneMain>.instance.guard_collider.SetActive( false );
				enabled = false;
			}
		}

		//=====================================================================

		[System.Serializable]
		private class ButtonData
		{
			public FriendButton button;
			public PointMoveAnimation button_anime_;
			public FriendButtonType type = FriendButtonType.Follow;
			public ListType list_type = ListType.kFollow;
			public string next_scene_name = string.Empty;
		};
	}
}
