/*
 * Holds the TournamentRank result. tournament_rank_list starts as null until the parse helper that
 * ParseResponse steps assigns it, so readers must check it. Any exception the helper throws is
 * stored through SetException.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class TournamentRankResponse : ServerWebResponse
{
	//レスポンスメンバー変数
	//	TournamentRankData[]	tournament_rank_list
	public TournamentRankData[] tournament_rank_list;

	//コンストラクタ
	public TournamentRankResponse()
	{
		tournament_rank_list = null;

		__type = "TournamentRank";
	}

    //パース処理
    override public IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        IEnumerator e = ServerResponseParseHelper.ParseClass_TournamentRankResponse(dictionary, this);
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
