/*
 * Carries the map's state across a scene change so the map can be rebuilt on return.
 * MapMain._pushExit fills it; every list starts empty rather than null, and area_id starts at -1
 * until it is set.
 */
namespace ellania.Map
{
	using UnityEngine;
	using System.Collections.Generic;


	public class MapRecoveryData
	{
		private MapMain.SceneState scene_state_;
		public MapMain.SceneState scene_state { get { return scene_state_; } set { scene_state_ = value; } }
		private MapData map_data_ = new MapData();
		public MapData map_data { get { return map_data_; } set { map_data_ = value; } }

		private PlacePoint current_place_point_;
		public PlacePoint current_place_point { get { return current_place_point_; } set{ current_place_point_ = value; } }
		private List<QuestData> area_quest_data_list_ = new List<QuestData>();
		public List<QuestData> area_quest_data_list
		{
			get
			{
				return area_quest_data_list_;
			}
			set
			{
				area_quest_data_list_ = value;
			}
		}
		private List<QuestData> current_quest_data_list_ = new List<QuestData>();
		public List<QuestData> current_quest_data_list { get { return current_quest_data_list_; } set { current_quest_data_list_ = value; } }

		private List<MapPlacePopup> popup_list_ = new List<MapPlacePopup>();
		public List<MapPlacePopup> popup_list
		{
			get
			{
				return popup_list_;
			}
			set
			{
				popup_list_ = value;
			}
		}

		private QuestData current_quest_data_;
		public QuestData current_quest_data { get { return current_quest_data_; } set { current_quest_data_ = value; } }

		private List<FriendData> friend_data_list_ = new List<FriendData>();
		public List<FriendData> friend_data_list { get { return friend_data_list_; } set { friend_data_list_ = value; } }

		private FriendData friend_data_;
		public FriendData friend_data { get { return friend_data_; } set { friend_data_ = value; } }

		/// <summary>
		/// _pushExit sets this to null first, then replaces it with a list only in Party or Friend
		/// state, and in Friend state that list is empty.
		/// </summary>
		private List<PartyData> party_data_list_ = new List<PartyData>();
		public List<PartyData> party_data_list { get { return party_data_list_; } set { party_data_list_ = value; } }

		private int area_id_ = -1;
		public int area_id { get { return area_id_; } set { area_id_ = value; } }

		/// <summary>
		/// Written only on the Friend path, from the friend list's scroll area; on other paths it
		/// stays 0.
		/// </summary>
		private float scroll_list_value_;
		public float scroll_list_value { get { return scroll_list_value_; } set { scroll_list_value_ = value; } }

		private RaidEventInfo raid_boss_event_info_;
		public RaidEventInfo raid_boss_event_info { get { return raid_boss_event_info_; } set { raid_boss_event_info_ = value; } }
	}
}
