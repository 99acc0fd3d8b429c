/*
 * Holds the reply to a TutorialQuestEntry request: quest and area ids, drama and anime data, a
 * movie name and user data. These are filled by the parser that ParseResponse steps through, and a
 * thrown exception is recorded through SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// レスポンスのユーザーデータ形式
public class TutorialQuestEntryResponse : ServerWebResponse
{
	public int prologue_quest_id;
	public int start_area_id;
	public DramaData[] drama_list;
	public AnimeData prologue_anime;
	public AnimeData opening_anime;
	public String battle_movie;
    public UserData user_data;
    
	public TutorialQuestEntryResponse()
	{
		this.prologue_quest_id = 0;
		this.start_area_id = 0;
		// drama_list alone starts as null while the other object fields start non-null, so readers
		// must handle a reply that never set it.
		this.drama_list = null;
		this.prologue_anime = new AnimeData();
		this.opening_anime = new AnimeData();
		this.battle_movie = string.Empty;
        this.user_data = new UserData();

		this.__type = "TutorialQuestEntry";
	}
	public override IEnumerator ParseResponse(Dictionary<String, System.Object> dictionary)
	{
		IEnumerator IEnm = ServerResponseParseHelper.ParseClass_TutorialQuestEntryResponse(dictionary, this);
		do
		{
			try
			{
				if (IEnm.MoveNext() == false) break;
			}
			catch(Exception e)
			{
				SetException(e);
				break;
			}
			yield return IEnm;
		}
		while (true);
			yield break;
	}
}
