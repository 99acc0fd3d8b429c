/*
 * Requests BossBattleGetQuestData.do for one quest id. The reply holds a single boss data object
 * and a ranking array. Create calls the private constructor, which binds the factory delegates.
 * RequestFactory supplies NetworkContext.baseURL. RequestFactory_Common builds a one-field form.
 * ResponseFactory returns an empty response, which ParseResponse fills through the shared parse
 * helper.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossBattleGetQuestDataRequest : ServerWebRequestFunctions
{
	public int quest_id;
		
	/// <summary>
	/// quest_id is the only state and is read when the form is built.
	/// </summary>
	private BossBattleGetQuestDataRequest(int quest_id)
	{
		ReqFactoryDelegate  = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		this.quest_id = quest_id;
	}
	
	public static BossBattleGetQuestDataRequest Create( int quest_id )
	{
		return new BossBattleGetQuestDataRequest( quest_id );
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Concatenation adds no separator, so the base URL must end with one.
		string url = stBaseURL + "BossBattleGetQuestData.do";
		
		WWWForm form = new WWWForm( );
		// The id is sent as decimal text, so quest 15 goes out as "15".
		form.AddField("quest_id", quest_id.ToString());
		
		// "BossBattleGetQuestData" is the same string the response stores in __type.
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "BossBattleGetQuestData", funcs);
		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;
		
		return req;
	}
	
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	
	public static ServerWebResponse ResponseFactory()
	{
		return new BossBattleGetQuestDataResponse();
	}
}

public class BossBattleGetQuestDataResponse : ServerWebResponse
{
	public BossBattleData boss_data;
	public BossBattleRankingData[] ranking;
		
	/// <summary>
	/// boss_data starts as an empty object and is never null before parsing. ranking starts as null
	/// and needs a null check.
	/// </summary>
	public BossBattleGetQuestDataResponse()
	{
		boss_data = new BossBattleData();
		ranking = null;
		__type = "BossBattleGetQuestData";
	}
	
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, System.Object> dictionary)
	{	
		var routine = ServerResponseParseHelper.ParseClass_BossBattleGetQuestDataResponse(dictionary, this);
		while( true )
		{
			try
			{
				// Running MoveNext inside the try lets a parse exception be caught even though the
				// yield return sits outside it.
				if( routine.MoveNext() == false )
					break;
			}
			catch( System.Exception e )
			{
				// SetException keeps the exception on the response, and the loop ends instead of
				// rethrowing it.
				SetException( e );
				break;
			}
			yield return routine;
		}
	}
}
