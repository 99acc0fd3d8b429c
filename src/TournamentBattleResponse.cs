/*
 * Holds the TournamentBattle result: a battle id and a battle information object. Both are filled
 * by the parse helper that ParseResponse steps, and any exception it throws is stored through
 * SetException.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class TournamentBattleResponse : ServerWebResponse
{
	//レスポンスメンバー変数
	//	Int64	tournament_battle_id
	public long tournament_battle_id;
	//	TournamentBattleInformation	tournament_battle_infomation
	public TournamentBattleInformation tournament_battle_infomation;

	//コンストラクタ
	public TournamentBattleResponse()
	{
		// The id is Int64, the same name and type that TournamentBattleResultRequest posts; it
		// stays 0 until parsing sets it.
		tournament_battle_id = (Int64)0;
		// Starts as an empty instance rather than null, so readers get an object even if the
		// helper never assigns this field.
		tournament_battle_infomation = new TournamentBattleInformation();

		__type = "TournamentBattle";
	}

    //パース処理
    override public IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        IEnumerator e = ServerResponseParseHelper.ParseClass_TournamentBattleResponse(dictionary, this);
        while (true)
        {
            try
            {
                if(!e.MoveNext()) break;
            }
            catch (Exception ex2)
            {
                SetException(ex2);
                break;
            }

            yield return e;
        }
    }
};
