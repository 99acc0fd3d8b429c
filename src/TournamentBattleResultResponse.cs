/*
 * Holds the reply to TournamentBattleResult, which has no data fields, only __type. ParseResponse
 * still steps the parse helper, so parse failures are stored through SetException like in the
 * other responses.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class TournamentBattleResultResponse : ServerWebResponse
{
	//コンストラクタ
	public TournamentBattleResultResponse()
	{
		__type = "TournamentBattleResult";
	}

    //パース処理
    override public IEnumerator ParseResponse(Dictionary<string, object> dictionary)
    {
        IEnumerator e = ServerResponseParseHelper.ParseClass_TournamentBattleResultResponse(dictionary, this);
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
