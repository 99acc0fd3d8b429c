/*
 * Collects the home payload: user data, a present count, area and login stamp arrays, party ids,
 * raid, message and tournament info, and a story list. ParseResponse fills it through
 * ServerResponseParseHelper.ParseClass_HomeResponse, and on any exception it stores the exception
 * with SetException and stops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//ホーム情報取得
public class HomeResponse : ServerWebResponse
{
	public UserData user_data;
	public int present_num;
	public AreaData[] area;
	public LoginStamp[] login_bonus;
	public string help_bonus;
	public int[] party;
	public int next_map_area_id;
	public int last_clear_episode;
	public int slot_lot_all_ticket;
	public int slot_lot_single_ticket;
	public RaidEventInfo raid_event_info;
	public InfoMessage info_message;
	public CaltavanStoryData[] caltavan_story_list;
	public TournamentHomeInfo tournament_home_info;
	public HomeResponse()
		: base()
	{
		// Object fields start as new instances, while the four arrays (area, login_bonus, party
		// and caltavan_story_list) start null, so only the arrays need null checks on a fresh
		// instance.
		user_data = new UserData();
		present_num = 0;
		area = null;
		login_bonus = null;
		help_bonus = string.Empty;
		party = null;
		next_map_area_id = 0;
		last_clear_episode = 0;
		slot_lot_all_ticket = 0;
		slot_lot_single_ticket = 0;
		raid_event_info = new RaidEventInfo();
		info_message = new InfoMessage();
		caltavan_story_list = null;
		tournament_home_info = new TournamentHomeInfo();
		__type = "Home";
	}

	public override IEnumerator ParseResponse(Dictionary<string, object> dictionary)
	{
		IEnumerator parseFunc = ServerResponseParseHelper.ParseClass_HomeResponse(dictionary, this);
		while (true)
		{
			try
			{
				if (!parseFunc.MoveNext())
				{
					break;
				}
			}
			catch (System.Exception e)
			{
				SetException(e);
				break;
			}
			yield return parseFunc;
		}
	}
}
