/*
 * Holds the TournamentBattleHistory result. tournament_history_list starts as null until the parse
 * helper assigns it. If the helper throws, ParseResponse stores the exception through SetException
 * and finishes normally, so the caller learns of the failure only through what SetException
 * records.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class TournamentBattleHistoryResponse : ServerWebResponse
{
	//レスポンスメンバー変数
	//	TournamentHistoryData[]	tournament_history_list
	public TournamentHistoryData[] tournament_history_list;

	//コンストラクタ
	public TournamentBattleHistoryResponse()
	{
		tournament_history_list = null;

		__type = "TournamentBattleHistory";
	}

    //パース処理
    override public IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        IEnumerator e = ServerResponseParseHelper.ParseClass_TournamentBattleHistoryResponse(dictionary, this);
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
