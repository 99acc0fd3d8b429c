/*
 * Receives the reply to a TournamentUnfinishedBattle request, a battle id and its information. The
 * generated parser stepped by ParseResponse fills them in, and any exception it throws is recorded
 * through SetException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// レスポンスのユーザーデータ形式
public class TournamentUnfinishedBattleResponse : ServerWebResponse
{
	public long tournament_battle_id;
	public TournamentBattleInformation tournament_battle_infomation;

	public TournamentUnfinishedBattleResponse()
	{
		// These defaults stand if the parser sets nothing: id 0 and an empty, non-null information
		// object.
		this.tournament_battle_id = 0;
		this.tournament_battle_infomation = new TournamentBattleInformation();

		this.__type = "TournamentUnfinishedBattle";
	}
	public override IEnumerator ParseResponse(Dictionary<String, System.Object> dictionary)
	{
		IEnumerator IEnm = ServerResponseParseHelper.ParseClass_TournamentUnfinishedBattleResponse(dictionary, this);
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
