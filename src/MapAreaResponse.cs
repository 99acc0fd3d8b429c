/*
 * Collects the MapArea reply, from map_data and quest_list to user_data and popup_list, and fills
 * it by stepping the generated parser.
 */
using System.Collections;
using System.Collections.Generic;

public class MapAreaResponse : ServerWebResponse
{
	public MapData map_data;
	public QuestData[] quest_list;
	public int leader_character_id;
	public int next_map_area_id;
	public RaidEventInfo raid_event_info;
	public UserData user_data;
	public MapPlacePopup[] popup_list;
	
	
	public MapAreaResponse() : base()
	{
		// Object fields start as fresh instances and the two arrays as null. Readers must
		// null-check quest_list and popup_list, but map_data, raid_event_info and user_data are
		// non-null unless the parser replaces them.
		this.map_data = new MapData();
		this.quest_list = null;
		this.leader_character_id = 0;
		this.next_map_area_id = 0;
		this.raid_event_info = new RaidEventInfo();
		this.user_data = new UserData();
		this.popup_list = null;
		this.__type = "MapArea";
	}
	
	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		var enumerator = ServerResponseParseHelper.ParseClass_MapAreaResponse(dictionary, this);
		while(true)
		{
			try
			{
				if (!enumerator.MoveNext())
				{
					break;
				}
			}
			catch(System.Exception ex)
			{
				SetException(ex);
				break;
			}
			yield return enumerator;
		}
		
	}
}
